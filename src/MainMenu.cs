/*
 * Opens the main menu by playing the animations on the Play and High Score buttons.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public Button buttonPlay;
	public Button buttonHighScore;
	public Button buttonOptions;
	public Button buttonName;
	
	public void Open()
	{
		Debug.Log("MENU");
		buttonPlay.animation.Play();
		buttonHighScore.animation.Play();
	}
}
