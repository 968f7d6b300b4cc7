using UnityEngine;

public class RoadSign : MonoBehaviour {
	public RoadSignType roadSignType;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.pause || !GameManager.play)return;
		
		// Uses the same scroll speed as RoadObject, so signs and objects move together.
		transform.Translate(0, 0, -GameManager.deltaMove*GameManager.startPoint*2);
		
		if (transform.localPosition.z<-GameManager.startPoint){
			Destroy(gameObject);
		}
	}
}
