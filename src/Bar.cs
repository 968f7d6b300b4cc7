/*
 * Draws a progress bar by stretching the progress transform along x, starting from the value held
 * by the BarSet on the parent object.
 */
using UnityEngine;

public class Bar : MonoBehaviour
{
	public Transform progress;
	
	BarSet barSet;
	void Start () 
	{
		barSet=(BarSet)transform.parent.GetComponent("BarSet");
		SetValue(barSet.barValue);	
	}
	void Update () 
	{
	}
	public void SetValue(float v)
	{
		// Clamps the value to 0..1, so 0.5 gives an x scale of 50 and 1.7 gives 100.
		if (v<0) v=0;
		if (v>1) v=1;
		progress.localScale=new Vector3(v*100, progress.localScale.y, progress.localScale.z);
	}
}
