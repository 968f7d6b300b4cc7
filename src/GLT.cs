using UnityEngine;

/// <summary>
/// Deactivates its own object three seconds after start.
/// </summary>
public class GLT : MonoBehaviour 
{
	float timer;
	bool off;
	// Use this for initialization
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
			// Once deactivated, Update stops running, so this only happens once.
			gameObject.SetActiveRecursively(false);
		}
	}
}
