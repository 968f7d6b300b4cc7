/*
 * Drives a flying insect through its life. Prototypes placed in a level decide when and how often
 * to spawn copies, and each copy grows, drifts closer, attacks, and can be shot. Insects calls
 * Respawn on each prototype every frame. Add clones the prototype into a layer, and SetParts hides
 * the clone's Parts children before the clone's Start runs. A copy can be hit only at full size
 * and before its attack begins. Killing it raises InsectDie, FlyText and Score, while a finished
 * attack raises Damage instead.
 */
using UnityEngine;

public class Insect : MonoBehaviour 
{
	public InsectType type;
	public RoadSignType signType;
	public float startDistance;

	public bool respawn;
	public float respawnTime;
	private float respawnTimer;

	public int health;
	public int damage;
	public int score;
	public Texture textureAttack;
	public Transform blood;

	private Transform obj;
	private Transform model;
	private Transform parts;
	private bool attackReady;
	private bool attacking;
	private bool die;
	public Animation[] hitAnimations;

	public float moveX;
	public float moveY;
	public float posX;
	public float posY;

	public bool removing;

	private void Start () 
	{
		respawnTimer = respawnTime;

		obj = transform.FindChild("Obj");
		model = obj.FindChild("Model");
		parts = obj.FindChild("Parts");

		SoundManager.Play(obj.gameObject);
		obj.gameObject.audio.volume *=0.1f;

		moveX = Random.Range(2f,5f);
		moveY = Random.Range(2f,5f);
		posX = 0;
		posY = 0;
	}

	private void Update()
	{
		if(GameManager.pause || !GameManager.play)
		{
			return;
		}

		// The sine offsets add a small wobble on top of every other move, at random speeds chosen
		// per copy in Start.
		posX += moveX * Time.deltaTime;
		posY += moveY * Time.deltaTime;
		transform.Translate(Mathf.Sin(posX)/50,Mathf.Sin(posY)/50, 0);

		// removing is set for a Bee that reaches attack range. The Bee rises, is destroyed above
		// local y 15, and returns before the attack check, so it never raises Damage.
		if(removing)
		{
			transform.Translate(0,Time.deltaTime*10,0);

			if(transform.localPosition.y > 15)
			{
				Destroy(gameObject);
			}

			return;
		}

		// While attacking, an idle animation means the attack clip has finished, so Damage is
		// raised and the insect is removed. Otherwise the fly clip resumes.
		if(!obj.animation.isPlaying)
		{
			if(attacking)
			{
				EventDispatcher.Damage_Event(damage, transform.position, blood);
				Destroy(gameObject);
			}
			else
			{
				obj.animation.CrossFade("fly");
			}
		}

		if(transform.localScale.x < 1)
		{
			float scale;
			
			// Growth starts from the 0.1 that Add sets. Scale rises 0.03 per second up to 0.2,
			// which takes about 3.3 s, then 1 per second to full size, about 0.8 s more, while the
			// sound fades in.
			if(transform.localScale.x < 0.2f)
			{
	 			scale = transform.localScale.x + 0.03f * Time.deltaTime;
			}
			else
			{
				scale = transform.localScale.x + 1 * Time.deltaTime;
				
				obj.gameObject.audio.volume = Mathf.Lerp(obj.gameObject.audio.volume, SoundManager.soundVolume, Time.deltaTime);
			
				// Reaching full size is the only place attackReady gets set, and Hit requires it.
				if(scale > 1)
				{
					scale = 1;
					attackReady = true;
					obj.gameObject.audio.volume = SoundManager.soundVolume;
					model.renderer.material.mainTexture = textureAttack;
				}
			}

			transform.localScale = new Vector3(scale, scale, scale);
		}
		else if(transform.localPosition.z > 15)
		{
			// Moves the insect along its own z axis at 1 unit per second while its local z is
			// above 15.
			transform.Translate(0,0,1 * Time.deltaTime);
		}
		else if(obj.animation.clip.name == "fly" && !die)
		{
			// The die check keeps a dying insect from starting an attack during the two seconds
			// before it is destroyed.
			attacking = true;
			if(type != InsectType.Bee)
			{
				obj.animation.CrossFade("atack");
			}
			else
			{
				removing = true;
			}
		}
	}

	public void Respawn(Transform layer)
	{
		if(!respawn)
		{
			// startDistance is a percentage of the level span. Example: 25 with startPoint 2000
			// and checkPoint 12000 gives 2500, so spawning begins once distance passes 4500, and
			// the sign is raised once.
			float dist = (startDistance / 100f) * (GameManager.curLevel.checkPoint - GameManager.curLevel.startPoint);

			if(GameManager.car.distance - GameManager.curLevel.startPoint > dist)
			{
				respawn = true;
				EventDispatcher.RoadSign_Event(signType, string.Empty);
			}

			return;
		}

		respawnTimer -= Time.deltaTime;
		if(respawnTimer > 0)
		{
			return;
		}

		// Once the timer runs out, each frame has a 2% chance to spawn, so the average wait beyond
		// respawnTime is about 50 frames.
		if(Random.Range(0f, 1f) < 0.02f)
		{
			respawnTimer = respawnTime;
			Add(layer);
		}
	}

	public void Add(Transform layer)
	{
		GameObject newInsect = (GameObject) Instantiate(gameObject, Vector3.zero, Quaternion.identity);
		newInsect.transform.parent = layer;
		newInsect.transform.localPosition = new Vector3(Random.Range(-12f, 12f), Random.Range(-4f, 3f), 20);
		newInsect.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		newInsect.transform.LookAt(Camera.mainCamera.transform);
		newInsect.GetComponent<Insect>().SetParts();
	}

	public void SetParts()
	{
		parts = transform.FindChild("Obj").FindChild("Parts");
		parts.gameObject.SetActiveRecursively(false);
	}

	public bool Hit()
	{
		// Hits during growth, or after the attack has begun, do not count and return false.
		if(attackReady && !attacking)
		{
			Debug.Log("HIT");
			health--;

			Transform curObj = transform.FindChild("Obj");
			if(health == 0)
			{
				curObj.collider.enabled = false;
				model.renderer.enabled = false;

				parts.gameObject.SetActiveRecursively(true);

				foreach(Transform part in parts)
				{
					if(part.renderer == null)
					{
						continue;
					}

					part.rigidbody.AddForce(new Vector3(Random.Range(-1f, 1f),Random.Range(.5f,3),0), ForceMode.Impulse);
					part.rigidbody.AddTorque(new Vector3(Random.Range(-30,30),Random.Range(-30,30),0), ForceMode.Impulse);
				}

				die = true;
				EventDispatcher.InsectDie_Event(type);

				// InsectDie was raised just above, so GameManager.combo already includes this
				// kill. Example: score 10 at combo 3 shows and adds 30. A Bee's score is not
				// multiplied.
				if(type != InsectType.Bee)
				{
					score *= GameManager.combo;
					EventDispatcher.FlyText_Event(score.ToString(), gameObject.transform.position, Color.yellow);
				}
				else
				{
					EventDispatcher.FlyText_Event(score.ToString(), gameObject.transform.position, Color.red);
				}

				EventDispatcher.Score_Event(score);
				curObj.audio.Stop();
				Destroy(gameObject, 2);
				return true;
				
			}

			// Each remaining health value plays its own clip. Example: health dropping from 3 to 2
			// plays hitAnimations[1].
			curObj.animation.CrossFade(hitAnimations[health-1].clip.name);
			
			return true;
		}

		Debug.Log("MISS");
		return false;
	}
}
