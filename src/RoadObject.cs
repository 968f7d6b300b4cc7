/*
 * Drives one road object template and the clones made from it. RoadObjects calls Respawn on the
 * template each frame. Until respawn is set, Respawn waits for the car to pass a share of the
 * level and then raises a road-sign event. After that, it counts down a timer and may clone the
 * template with Add. Clones move toward negative z each Update. A clone plays its sound once,
 * after it passes half of startPoint behind the origin. It is destroyed three seconds after
 * passing minus startPoint.
 */
using UnityEngine;

public class RoadObject : MonoBehaviour {
	public RoadSignType signType;
	public float startDistance;
	public bool respawn;
	public float respawnTime;
	float respawnTimer;
	public int damage;
	public Material[] materials;
	bool playSound;
	
	// Use this for initialization
	void Start () {
		respawnTimer=respawnTime;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.pause || !GameManager.play)return;
		
		// Clones appear at plus startPoint and leave past minus startPoint, so the whole run spans
		// twice startPoint; deltaMove scales how much of that span is covered this frame.
		transform.Translate(0, 0, -GameManager.deltaMove*GameManager.startPoint*2);
		
		// The playSound latch makes the sound start only once per clone.
		if (!playSound)
		if (transform.localPosition.z<-GameManager.startPoint/2){
			playSound=true;
			SoundManager.Play(gameObject);
		}
		if (transform.localPosition.z<-GameManager.startPoint){
			Destroy(transform.gameObject,3);
		}
	}
	
	public GameObject Respawn(Transform layer){
		GameObject obj=null;
		if (!respawn){
			// startDistance is a percentage of the level span, measured from the level's start,
			// e.g. 25 over a span of 400 gives 100.
			float distanceCheck=(startDistance/100)*(GameManager.curLevel.checkPoint-GameManager.curLevel.startPoint);
			// Once the car is past the mark, respawn turns true and the sign event fires only
			// once, until Clear resets the flag.
			if (GameManager.car.distance-GameManager.curLevel.startPoint>distanceCheck){
				respawn=true;
				Debug.Log(signType);
				EventDispatcher.RoadSign_Event(signType, "");
			}
			return obj;
		}
		
		respawnTimer-=Time.deltaTime;
		if (respawnTimer>0)return obj;
		// The timer is reset only on success, so once it expires each frame has a 1% chance to
		// spawn until one succeeds.
		if (Random.Range(0.0f,1.0f)<0.01f){
			respawnTimer=respawnTime;
			obj=Add(layer);
		}
		return obj;
	}
	
	public GameObject Add(Transform layer){
		// The clone is placed at the far end of the road, z equal to startPoint, before it is
		// parented to the layer.
		GameObject obj=(GameObject)(Instantiate(gameObject, new Vector3(0, 0, GameManager.startPoint),Quaternion.identity));
		obj.transform.parent=layer;
		
		if (materials.Length>0){
			Transform model=obj.transform.FindChild("Model");
			// If there is no child named Model, the clone keeps its own materials.
			if (model==null)return obj;
			Material material=materials[Random.Range(0, materials.Length)];
			foreach( Transform child in model){
				if (child.renderer==null)continue;
				child.renderer.material=material;
			}
		}
		
		return obj;
	}
}
