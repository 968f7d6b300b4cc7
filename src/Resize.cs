/*
 * Adapts objects to the screen shape at start with a = (width/height)/(1280/750); e.g. 1920x1080
 * gives about 1.04. scaleObjs grow only when a exceeds 1, scaleWidthObjs always take a as x and y
 * scale, and moveObjs have their local x multiplied by a.
 */
using UnityEngine;

public class Resize : MonoBehaviour 
{
	public Transform[] scaleObjs;
	public Transform[] scaleWidthObjs;
	public Transform[] moveObjs;
	
	void Start () 
	{
		foreach (Transform trf in scaleObjs)
		{
			float w=Screen.width;
			float h=Screen.height;
			float a=w/h/(1280f/750f);
			Debug.Log(a);
			if (a>1)
			{
				trf.transform.localScale=new Vector3(a, a, 1);
			}
		}
		foreach (Transform trf in scaleWidthObjs)
		{
			float w=Screen.width;
			float h=Screen.height;
			float a=w/h/(1280f/750f);
			trf.transform.localScale=new Vector3(a, a, 1);
		}
		foreach (Transform trf in moveObjs)
		{
			float w=Screen.width;
			float h=Screen.height;
			float a=w/h/(1280f/750f);
			trf.transform.localPosition=new Vector3(trf.transform.localPosition.x*a, trf.transform.localPosition.y, trf.transform.localPosition.z);
		}
	}
	
	void Update () 
	{
	}
}
