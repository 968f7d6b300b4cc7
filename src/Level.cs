/*
 * Groups one stretch of road with its start point, its checkpoint and four child managers. On
 * activates the whole hierarchy before each manager adjusts itself. Off lets the managers clean up
 * before the hierarchy is deactivated.
 */
using UnityEngine;

public class Level : MonoBehaviour 
{
	public float startPoint;
	public float checkPoint;
	public float pathLength;

	private void Start()
	{

	}

	private void Update()
	{

	}

	public void On()
	{
		gameObject.SetActiveRecursively(true);
		transform.FindChild("Bonuses").GetComponent<Bonuses>().On();
		transform.FindChild("Insects").GetComponent<Insects>().On();
		transform.FindChild("RoadObjects").GetComponent<RoadObjects>().On();
		transform.FindChild("Trees").GetComponent<Trees>().On();
	}

	public void Off()
	{
		transform.FindChild("Bonuses").GetComponent<Bonuses>().Off();
		transform.FindChild("Insects").GetComponent<Insects>().Off();
		transform.FindChild("RoadObjects").GetComponent<RoadObjects>().Off();
		transform.FindChild("Trees").GetComponent<Trees>().Off();
		gameObject.SetActiveRecursively(false);	
	}
}
