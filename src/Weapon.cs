using UnityEngine;

/// <summary>
/// Each frame, every touch or the left mouse button is raycast against layer 12 to detect a press.
/// A press sets hitPress and hitPoint. hitDown and hitUp count the frames of press and release, so
/// a value of 1 marks the first frame of each. The first pressed frame charges energyHit and
/// activates the weapon. Holding then drains energyHold per second. While the weapon is active and
/// held, a ray from hitPoint against layer 8 finds insects. lastInsect makes each insect count once
/// per unbroken contact, with a sound and a short-lived particle effect.
/// </summary>
public class Weapon : MonoBehaviour {
	
	public Car car;
	public GameObject PS;
	public int energyHit;
	public int energyHold;
	public bool activate;
	public Insect lastInsect;
	
	public int hitDown;
	public bool hitPress;
	public int hitUp;
	
	public Vector2 hitPoint;
	public LabelSet debug;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.pause || !GameManager.play)return;
		
		// hitPress is cleared every frame and set again only by a successful HitCheck.
		hitPress=false;
		if (Input.touchCount>0){
			// When several touches hit, the last one processed sets hitPoint.
			foreach (Touch touch in Input.touches){
				HitCheck(touch.position);
			}
		}else if (Input.GetMouseButton(0)){
			HitCheck(Input.mousePosition);
		}
		
		if (hitPress){
			hitUp=0;
			// Both counters stop at 2, so a press reads 1, 2, 2 and so on, and equals 1 only on
			// its first frame.
			if (hitDown<=1)hitDown++;
		}else{
			hitDown=0;
			if (hitUp<=1)hitUp++;
		}
		
		// Low energy deactivates the weapon even during a hold; since activate is set only on a
		// first press frame, the player must press again after energy recovers.
		if (car.energy<energyHit){
			activate=false;
			lastInsect=null;
			return;
		}
		if (hitDown==1){
			activate=true;
			car.energy-=energyHit;
			if (car.energy<0)car.energy=0;
		}
		if (hitPress && activate){
			car.energy-=energyHold*Time.deltaTime;
			if (car.energy<0)car.energy=0;
		}
		
		int layerMask = 1 << 8;
		if (hitPress && activate){
			RaycastHit hit;
			Ray ray = Camera.mainCamera.ScreenPointToRay(hitPoint);
			if (Physics.Raycast(ray, out hit, 100, layerMask)) {
				// The collider belongs to a child of the insect, so the Insect component is looked
				// up on the parent.
				Insect insect=hit.transform.parent.GetComponent<Insect>();
				// Because the condition short-circuits, Hit is called only for a new insect, and
				// lastInsect changes only when Hit returns true.
				if (insect!=null && insect!=lastInsect && insect.Hit()){
					lastInsect=insect;
					SoundManager.Play(gameObject);
					GameObject InstancePS=(GameObject)(Instantiate(PS, insect.transform.position,insect.transform.rotation));
					Destroy(InstancePS,1);
				}
			}else{
				// If the ray misses, lastInsect is cleared, so the same insect can be hit again
				// when the ray moves back onto it.
				lastInsect=null;
			}
		}
		
		if (hitUp==1){
			// On the first released frame, lastInsect is cleared so the next press starts fresh.
			lastInsect=null;
		}
	}
	

	
	void HitCheck(Vector2 point){
		RaycastHit hit;
		Ray ray = Camera.mainCamera.ScreenPointToRay(point);
		int layerMask = 1 << 12;
		if (Physics.Raycast(ray, out hit, 100, layerMask)) {
			hitPress=true;
			hitPoint=point;
		}
	}
}
