/*
 * Counts down the timer that ManagerGUI sets, then hides itself and opens the game-over window.
 */
using UnityEngine;

public class WindowGameEnd : MonoBehaviour 
{
	public WindowGameOver windowGameOver;
	public float timer;
	public bool off;
	
	void Update () 
	{
		if (off)return;
		timer-=Time.deltaTime;
		if (timer<0)
		{
			off=true;
			gameObject.SetActiveRecursively(false);
			windowGameOver.Open();
		}
	}
}
