/*
 * Drives bonus pickups that scroll toward the car while play is running. Templates are asked to
 * Respawn each frame; this counts down their timers and, by chance, has Add clone the template at
 * the far end of the road.
 */
using UnityEngine;

public class Bonus : MonoBehaviour 
{
	public BonusTypes bonusTypes;
	public Color	infoColor;
	public float	bonusValue;
	public string	bonusValueString;
	public float 	startTime;
	public float 	respawnTime;
	public float 	respawnTimer;
	public float	rnd;
	
	void Start() 
	{
	}
	void Update()
	{
		if((GameManager.pause)||(!GameManager.play))
			return;
		transform.Translate(0,0,-GameManager.deltaMove*GameManager.startPoint*2);
		if(transform.localPosition.z < -GameManager.startPoint)
		{
			Destroy(gameObject, 3);
		}
	}
	public GameObject Respawn()
	{
		if(startTime > 0)
		{
			startTime -= Time.deltaTime;
			return null;
		}
		respawnTimer -= Time.deltaTime;
		if(respawnTimer > 0)
			return null;
		// Once both timers have run out, each frame rolls again with probability rnd until a clone
		// is made.
		if(Random.Range(0.0f, 1.0f) < rnd)
		{
			return Add();
		}
		return null;
	}
	public GameObject Add()
	{
		respawnTimer = respawnTime;
		GameObject go = (GameObject)Instantiate(gameObject, Vector3.zero, Quaternion.identity);
		go.transform.parent = transform.parent;
		// x is a random integer from -100 to 99 across the road.
		go.transform.localPosition = new Vector3(Random.Range(-100, 100), 0, GameManager.startPoint);
		return go;
	}
}
