/*
 * Start collects the child sign templates, deactivates them and subscribes to the road-sign and
 * clear events. On a road-sign event, the first template whose type matches is cloned at the far
 * end of the road. Its Text label, if present, gets the event text. A type with no template does
 * nothing. Clear destroys the active children, which are the spawned signs, and leaves the
 * inactive templates.
 */
using UnityEngine;

public class RoadSigns : MonoBehaviour {
	public RoadSign[] signs;
	
	// Use this for initialization
	void Start () {
		signs=new RoadSign[transform.childCount];
		int n=0;
		foreach( Transform child in transform){
			signs[n]=child.GetComponent<RoadSign>();
			n++;
			child.gameObject.SetActiveRecursively(false);
		}
		
		EventDispatcher.RoadSign_AddEvent+=RoadSign;
		EventDispatcher.Clear_AddEvent+=Clear;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void RoadSign(RoadSignType type, string text){
		foreach (RoadSign p in signs){
			if (p.roadSignType==type){
				// The clone is placed at z equal to startPoint, the same spawn point that road
				// objects use.
				GameObject sign=(GameObject)(Instantiate(p.gameObject, new Vector3(0, 0, GameManager.startPoint),Quaternion.identity));
				sign.transform.parent=transform;
				if (sign.transform.FindChild("Text")!=null){
					sign.transform.FindChild("Text").GetComponent<LabelSet>().text=text;
				}
				return;
			}
		}
		return;
	}
	
	void Clear(){
		foreach (Transform child in transform){
			if (!child.gameObject.active)continue;
			Destroy(child.gameObject,0.1f);
		}
	}
}
