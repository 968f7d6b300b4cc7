/*
 * Handles the car's trigger hits. The collider's parent carries either a Bonus, which is announced
 * through events and removed after 3 seconds, or a RoadObject, whose damage is dispatched before
 * it is destroyed at once.
 */
using UnityEngine;

public class CarCollider : MonoBehaviour 
{
	void OnTriggerEnter(Collider collider)
	{
		Transform t = collider.transform.parent;
		Debug.Log(t);
		Bonus bonus = t.GetComponent<Bonus>();
		if(bonus != null)
		{
			SoundManager.Play(bonus.gameObject);
			EventDispatcher.Bonus_Event(bonus);
			EventDispatcher.Info_Event(bonus.bonusValueString, bonus.infoColor);
			Destroy(bonus.gameObject, 3);
			return;
		}
		RoadObject road = t.GetComponent<RoadObject>();
		if(road != null)
		{
			EventDispatcher.Damage_Event(road.damage, Vector3.zero, null);
			Destroy(road.gameObject);
			return;
		}		
	}
}
