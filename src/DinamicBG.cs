/*
 * Animates a background. Four planes scroll their textures at rising speeds, and a track object
 * slides and wraps from below -1100 back to 1100. A two-frame sprite wanders inside a box and
 * swaps its visible frame every frame. The wanderer takes a new random direction when it reaches a
 * bound, or once its three-second timer has run out, with a 5% chance per frame.
 */
using UnityEngine;

public class DinamicBG : MonoBehaviour 
{
	public Transform plane0;
	public Transform plane1;
	public Transform plane2;
	public Transform plane3;
	
	float offset0;
	float offset1;
	float offset2;
	float offset3;
	
	public Transform track;
	public float speedTrack;
	
	public Transform komar;
	public Transform frame1;
	public Transform frame2;
	public float speedKomar;
	public Vector3 direct;
	
	public float timer;
	
	void Start () 
	{
		frame1.renderer.enabled=true;
		frame2.renderer.enabled=false;
		
		direct=new Vector3(0,0,0);
	}
	void Update () 
	{
		// Offsets grow by 0, 0.2, 0.4 and 0.6 per second, so each plane scrolls faster than the
		// one before.
		offset0+=1f*0*Time.deltaTime;
		offset1+=1f*0.2f*Time.deltaTime;
		offset2+=1f*0.4f*Time.deltaTime;
		offset3+=1f*0.6f*Time.deltaTime;
		plane0.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset0, 0));
		plane1.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset1, 0));
		plane2.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset2, 0));
		plane3.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset3, 0));
		
		// At exactly x 1100 the track waits; each frame has a 1% chance to nudge it by one unit so
		// it leaves that exact value and the else branch moves it again.
		if (track.localPosition.x==1100)
		{
			if (Random.Range(0.00f, 1.00f)<0.01f)track.Translate(1,0,0);
		}
		else
		{
			track.Translate(speedTrack*Time.deltaTime,0,0);
			// Once below -1100 it snaps back to exactly 1100, which starts the wait above.
			if (track.localPosition.x<-1100) track.localPosition=new Vector3(1100, track.localPosition.y, track.localPosition.z);
		}
		
		 timer-=Time.deltaTime;
		if (Random.Range(0.00f, 1.00f)<0.05f && timer<0)setDirect();
		// Clamps x to -400..400 and y to -150..150 and picks a new direction on each hit.
		if (komar.localPosition.x<-400) {komar.localPosition=new Vector3(-400, komar.localPosition.y, komar.localPosition.z); setDirect();}
		if (komar.localPosition.x>400) {komar.localPosition=new Vector3(400, komar.localPosition.y, komar.localPosition.z); setDirect();}
		if (komar.localPosition.y<-150) {komar.localPosition=new Vector3(komar.localPosition.x, -150, komar.localPosition.z); setDirect();}
		if (komar.localPosition.y>150) {komar.localPosition=new Vector3(komar.localPosition.x, 150, komar.localPosition.z); setDirect();}
		komar.Translate(direct*Time.deltaTime*speedKomar);
		
		// Start shows frame1 and hides frame2, so toggling both each frame keeps exactly one
		// visible.
		frame1.renderer.enabled=!frame1.renderer.enabled;
		frame2.renderer.enabled=!frame2.renderer.enabled;
	}
	void setDirect()
	{
		// Each component of direct is in -1..1, so heading and speed both vary; Update scales it
		// by speedKomar.
		timer=3.0f;
		direct=new Vector3(Random.Range(-1.00f, 1.00f), Random.Range(-1.00f, 1.00f), 0);
	}
}
