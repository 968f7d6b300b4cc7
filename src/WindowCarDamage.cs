/*
 * Shows one of two damage windows and hides its object when its timer runs out. Open(1) puts
 * window1 at z 0 and window2 at z -1, and any other type swaps them. Each Open restarts a 4-second
 * countdown.
 */
using UnityEngine;

public class WindowCarDamage : MonoBehaviour 
{
	float timer;
	bool off;
	public Transform window1;
	public Transform window2;
	
	void Start () 
	{
		timer=3.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (off)return;
		timer-=Time.deltaTime;
		if (timer<0)
		{
			off=true;
			gameObject.SetActiveRecursively(false);
		}
	}
	public void Open(int type)
	{
		if (type==1)
		{
			window1.localPosition=new Vector3(0, 0, 0);
			window2.localPosition=new Vector3(0, 0, -1);
		}
		else
		{
			window1.localPosition=new Vector3(0, 0, -1);
			window2.localPosition=new Vector3(0, 0, 0);
		}
		off=false;
		timer=4.0f;
	}
}
