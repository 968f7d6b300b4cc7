/*
 * Init collects the child templates, deactivates them and subscribes to the parking and clear
 * events. Update asks the templates in order to Respawn until one returns a clone, which is kept
 * in curObject. While curObject is set, nothing else spawns; in Unity a destroyed clone compares
 * equal to null, which lets spawning resume. The Zapravka template is skipped in Update and
 * spawned only by Parking. Clear resets every template's respawn flag so its distance check runs
 * again.
 */
using UnityEngine;

public class RoadObjects : MonoBehaviour {
	public RoadObject[] objects;
	public GameObject curObject;
	
	public void Init(){
		objects=new RoadObject[transform.childCount];
		int n=0;
		foreach( Transform child in transform){
			objects[n]=child.GetComponent<RoadObject>();
			n++;
			child.gameObject.SetActiveRecursively(false);
		}
		EventDispatcher.Parking_AddEvent+=Parking;
		EventDispatcher.Clear_AddEvent+=Clear;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.pause || !GameManager.play)return;
		if (curObject!=null)return;
		if (GameManager.car.parking)return;
		foreach (RoadObject child in objects){
			// Templates after the one that spawned are not asked this frame, so their timers do
			// not tick down.
			if (curObject!=null)return;
			if (child.signType==RoadSignType.Zapravka)continue;
			curObject=child.Respawn(transform);
		}
		return;
	}
	
	public void Off(){
		foreach( Transform child in transform){
			// Only active children are destroyed, so the deactivated templates survive.
			if (!child.gameObject.active)continue;
			Destroy(child.gameObject,0.1f);
		}
	}
	
	public void On(){
		// This deactivates every child, spawned clones included.
		foreach( Transform child in transform){
			child.gameObject.SetActiveRecursively(false);
		}
	}
	
	void Parking(){
		if (!gameObject.active)return;
		foreach (RoadObject child in objects){
			if (child.signType!=RoadSignType.Zapravka)continue;
			// Only the first Zapravka template is spawned, at once, with no timer or distance
			// check.
			curObject=child.Add(transform);
			return;
		}
		return;
	}
	
	void Clear(){
		foreach (RoadObject child in objects){
			child.respawn=false;
		}
	}
}
