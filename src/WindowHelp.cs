/*
 * Pages through help screens on HELP_NEXT and HELP_PREV button events while the game is paused;
 * Open shows the first page.
 */
using UnityEngine;

public class WindowHelp : MonoBehaviour 
{
	public ButtonSet	buttonNext;
	public ButtonSet	buttonPrev;
	public Transform[] pages;
	int index;
	Transform curPage;
	
	void Start () 
	{
		EventDispatcher.Button_AddEvent += ButtonEvent;
	}
	void ButtonEvent(string e)
	{
		switch(e)
		{
		case "HELP_NEXT":
			// Going past the last page closes the window.
			index++;
			if(index < pages.Length)
			{
				SetPage();
			}
			else
			{
				Close();
			}
			break;
		case "HELP_PREV":
			index--;
			// Stays on the first page instead of wrapping.
			if(index < 0)
				index = 0;
			SetPage();
			break;
		}
	}
	public void Open()
	{
		GameManager.pause = true;
		gameObject.SetActiveRecursively(true);
		
		foreach(Transform p in pages)
		{
			p.gameObject.SetActiveRecursively(false);
		}
		index = 0;
		SetPage();
	}
	void SetPage()
	{
		if(curPage != null)
			curPage.gameObject.SetActiveRecursively(false);
		curPage = pages[index];
		curPage.gameObject.SetActiveRecursively(true);
		// The Prev button is hidden on the first page.
		if(index == 0)
		{
			buttonPrev.gameObject.SetActiveRecursively(false);
		}
		else
		{
			buttonPrev.gameObject.SetActiveRecursively(true);
		}
	}
	void Close()
	{
		gameObject.SetActiveRecursively(false);
		GameManager.pause = false;
		// Help is opened from the pause window, which muted the sounds.
		SoundManager.Pause(false);
	}
	void OnDestroy()
	{
		// Unsubscribes from the static event so a destroyed window is not called.
		EventDispatcher.Button_AddEvent -= ButtonEvent;
	}
}
