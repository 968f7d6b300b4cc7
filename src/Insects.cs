/*
 * Owns the insect prototypes that are its children and the layer that holds their live copies.
 * Init stores each child's Insect and hides the child. Update asks every prototype to respawn,
 * except when the game is paused or not playing, the car is parking, or nitro is running.
 */
using UnityEngine;

public class Insects : MonoBehaviour 
{
	public Transform insectsLayer;
	public Insect[] insects;
	private Car car;

	public void Init()
	{
		insects = new Insect[transform.childCount];
		int indexInsect = 0;

		foreach(Transform child in transform)
		{
			insects[indexInsect] = child.GetComponent<Insect>();
			indexInsect ++;
			child.gameObject.SetActiveRecursively(false);
		}

		EventDispatcher.Bonus_AddEvent += Bonus;
		EventDispatcher.Clear_AddEvent += Clear;
	}

	private void Update()
	{
		if(GameManager.pause || !GameManager.play)
		{
			return;
		}

		if(GameManager.car.parking)
		{
			return;
		}

		if(GameManager.car.timeNitro > 0)
		{
			return;
		}

		foreach(Insect insect in insects)
		{		
			insect.Respawn(insectsLayer);
		}
	}

	private void Bonus(Bonus bonus)
	{
		if(!gameObject.active)
		{
			return;
		}

		switch(bonus.bonusTypes)
		{
			case BonusTypes.Insects:
				// One random prototype supplies every copy. The loop rounds a fractional
				// bonusValue up, so 2.5 adds three.
				Insect insect = insects[Random.Range(0, insects.Length)];
				for(int i = 0; i < bonus.bonusValue; i++)
				{
					insect.Add(insectsLayer);
				}
				break;
		}
	}

	public void Off()
	{
		foreach(Transform child in insectsLayer)
		{
			Destroy(child.gameObject, 0.1f);
		}
	}

	public void On()
	{
		// Level.On reactivates the whole hierarchy first, so this hides the prototypes again. Off,
		// above, removes only the live copies.
		foreach(Transform child in transform)
		{
			child.gameObject.SetActiveRecursively(false);
		}
	}

	private void Clear()
	{
		foreach(Transform child in transform)
		{
			// Makes each prototype wait for its start distance again in the new level.
			child.GetComponent<Insect>().respawn = false;
		}
	}
}
