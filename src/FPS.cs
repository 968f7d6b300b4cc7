/*
 * Shows frames per second by counting Update calls and writing the count to a label about once a
 * second; subtracting one second keeps the leftover time for the next count.
 */
using UnityEngine;

public class FPS : MonoBehaviour 
{
	public LabelSet labelSet;
	int counter;
	float timer;
	
	void Start () 
	{
		labelSet.text="0";
		counter=0;
		timer=0;
	}
	void Update () 
	{
		counter++;
		timer+=Time.deltaTime;
		
		if (timer>1.0f)
		{
			timer--;
			labelSet.text=counter.ToString();
			counter=0;
		}
			
	}
}
