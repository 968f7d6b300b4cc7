/*
 * Models the windshield as four panes, each with a damage total that selects one of six crack
 * materials relative to the car's healthMax. Insect attacks arrive as Damage events. Each one
 * drops a blood splat under bloodPlane and adds damage to the pane the hit lands in on screen.
 * Bonuses wipe splats or spread repairs over the panes, and Clear resets everything for each
 * level. CarDamage shows the full crack, and Update raises GameOver four seconds later.
 */
using UnityEngine;

public class Glass : MonoBehaviour 
{
	public Transform bloodPlane;
	public Transform crackOver;
	public MeshRenderer[] glasses;
	public Material[] cracks;
	public int[] damageGlasses;
	public float healthMax;
	public Camera cameraGUI;

	private float timeWait = 0;

	private void Start()
	{
		EventDispatcher.StartGame_AddEvent += StartGame;
		EventDispatcher.Damage_AddEvent += Damage;
		EventDispatcher.Bonus_AddEvent += Bonus;
		EventDispatcher.Clear_AddEvent += Clear;
		EventDispatcher.CarDamage_AddEvent += CarDamage;

		// This replaces any healthMax set in the inspector with the car's value, so crack stages
		// scale with the car.
		healthMax = GameObject.Find("Game").transform.FindChild("Car").GetComponent<Car>().healthMax;
		cameraGUI = GameObject.Find("Camera GUI").GetComponent<Camera>();
	}

	private void Update()
	{
		// timeWait becomes positive only through CarDamage. GameOver fires once, on the frame the
		// timer crosses zero, because this check stays false after that.
		if(timeWait > 0)
		{
			timeWait -= Time.deltaTime;

			if(timeWait <= 0)
			{
				EventDispatcher.GameOver_Event();
			}
		}
	}

	private void StartGame()
	{
		crackOver.gameObject.SetActiveRecursively(false);
	}

	private void Damage(int damage, Vector3 point,  Transform blood)
	{
		if(blood == null)
		{
			return;
		}

		GameObject newBlood = (GameObject) Instantiate(blood.gameObject, point, Quaternion.identity);
		newBlood.transform.LookAt(Camera.mainCamera.transform);
		newBlood.transform.parent = bloodPlane;
		newBlood.transform.Translate(0,0,7);
		newBlood.transform.Rotate(0,0,Random.Range(0,360));
		gameObject.audio.Play();

		Vector3 pointGUI = Camera.mainCamera.WorldToScreenPoint(point);
		// Moves the screen origin to the center, then 50 pixels higher; only x and y choose the
		// pane. Example on a 1920x1080 screen: a hit at (400, 700) gives x -560 and y 110, so it
		// goes to pane 0.
		pointGUI = new Vector3(pointGUI.x - Screen.width / 2f, pointGUI.y - Screen.height / 2f - 50 , cameraGUI.transform.localPosition.z + 100);

		Debug.Log(pointGUI);

		// Pane indices are 0 upper left, 1 upper right, 2 lower left and 3 lower right. A point
		// exactly on the vertical divider goes left, and one on the horizontal divider goes up.
		if(pointGUI.y >= 0)
		{
			if(pointGUI.x <= 0)
			{
				damageGlasses[0] += damage;
				SetMaterialGlass(0);
			}
			else
			{
				damageGlasses[1]+= damage;
				SetMaterialGlass(1);
			}
		}
		else
		{
			if(pointGUI.x <= 0)
			{
				damageGlasses[2]+= damage;
				SetMaterialGlass(2);
			}
			else
			{
				damageGlasses[3]+= damage;
				SetMaterialGlass(3);
			}
		}
	}

	private void SetMaterialGlass(int indexGlass)
	{
		// Checks run from the highest stage down, so the first match wins. With healthMax 100,
		// damage 15 gives cracks[1], 45 gives cracks[3] and 85 gives cracks[5], so cracks needs
		// six entries.
		if(damageGlasses[indexGlass] > healthMax * 0.8f)
		{
			glasses[indexGlass].material = cracks[5];
		}
		else if(damageGlasses[indexGlass] > healthMax * 0.6f)
		{
			glasses[indexGlass].material = cracks[4];
		}
		else if(damageGlasses[indexGlass] > healthMax * 0.4f)
		{
			glasses[indexGlass].material = cracks[3];
		}
		else if(damageGlasses[indexGlass] > healthMax * 0.2f)
		{
			glasses[indexGlass].material = cracks[2];
		}
		else if(damageGlasses[indexGlass] > healthMax * 0.1f)
		{
			glasses[indexGlass].material = cracks[1];
		}
		else
		{
			glasses[indexGlass].material = cracks[0];
		}
	}

	private void CarDamage()
	{
		crackOver.gameObject.SetActiveRecursively(true);
		SoundManager.Play(crackOver.gameObject);
		SoundManager.OffAllSounds();
		SoundManager.curMusic.audio.Stop();
		timeWait = 4;
	}

	private void Bonus(Bonus bonus)
	{
		switch(bonus.bonusTypes)
		{
			case BonusTypes.Water:
				foreach(Transform spray in bloodPlane)
				{
					Destroy(spray.gameObject, 0.3f);
				}
				break;

			case BonusTypes.Health:
				float health = bonus.bonusValue;
				int indexDamage = 0;

				// Each loop step spends one point on the next pane in turn, even on a pane already
				// at zero. Example: bonusValue 5 on damage [3,0,2,1] gives [1,0,1,0]. A fractional
				// value such as 2.5 runs three steps.
				while(health > 0)
				{
					health--;
					if(damageGlasses[indexDamage] > 0)
					{
						damageGlasses[indexDamage]--;
					}

					indexDamage++;

					if(indexDamage >= damageGlasses.Length)
					{
						indexDamage = 0;
					}
				}

				SetMaterialGlass(0);
				SetMaterialGlass(1);
				SetMaterialGlass(2);
				SetMaterialGlass(3);
				break;
		}
	}

	private void Clear()
	{

		foreach(Transform spray in bloodPlane)
		{
			Destroy(spray.gameObject, 0.1f);
		}

		damageGlasses[0] = 0;
		damageGlasses[1] = 0;
		damageGlasses[2] = 0;
		damageGlasses[3] = 0;
		
		SetMaterialGlass(0);
		SetMaterialGlass(1);
		SetMaterialGlass(2);
		SetMaterialGlass(3);
	}
}
