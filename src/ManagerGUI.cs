/*
 * Drives the GUI. Mouse clicks through the GUI camera become raycast events, and dispatcher events
 * for buttons, sliders, player name, game end, game over, info text and fly text switch windows,
 * volumes and game state. Button event names pick branches that toggle windows, set the shared
 * GameManager.play and pause flags and drive SoundManager. A touch keyboard opened for the player
 * name is polled each frame until it closes, and the trimmed name is then broadcast.
 */
using UnityEngine;
using System;

public class ManagerGUI : MonoBehaviour 
{
	public Camera cameraGUI;
	public MainMenu mainMenu;
	public GameObject dinamicBG;
	public GameObject gameGUI;
	public WindowHighScore windowHighScore;
	public WindowSound windowSound;
	public WindowPause windowPause;
	public WindowHelp windowHelp;
	public WindowGameEnd windowGameEnd;
	public WindowGameOver windowGameOver;
	public Transform flyText;
	
	public ButtonSet buttonName;
	public LabelSet labelInfo;
	
	void Start () 
	{
		EventDispatcher.Button_AddEvent+=ButtonEvent;
		EventDispatcher.Slider_AddEvent+=SliderEvent;
		EventDispatcher.PlayerNameChanged_AddEvent+=PlayerNameChanged;
		EventDispatcher.GameEnd_AddEvent+=GameEnd;
		EventDispatcher.GameOver_AddEvent+=GameOver;
		EventDispatcher.Info_AddEvent+=Info;
		EventDispatcher.FlyText_AddEvent+=FlyText;
		
		Info("Start", Color.yellow);
		mainMenu.Open();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Mouse-up hits within 100 units go to click handlers such as Button; the held-button
		// branch below fires every frame while pressed, which Slider uses for dragging.
		if (Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			Ray ray=cameraGUI.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100))
			{
				EventDispatcher.MouseUp_Event(hit.transform);
			}
		}
			
		
		if (Input.GetMouseButton(0))
		{
			RaycastHit hit;
			Ray ray=cameraGUI.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100))
			{
				EventDispatcher.Mouse_Event(hit.transform, hit.point);
			}
		}
		
		
		// When the keyboard is no longer active, its text is cut to 10 characters, e.g.
		// Alexander1234 becomes Alexander1, and broadcast; PlayerNameChanged below ignores the
		// name Player.
		if (keyboardOpen)
		{
			if (!keyboard.active)
			{
				keyboardOpen=false;
				string name=keyboard.text;
				if (name.Length>10) name=name.Substring(0, 10);
				
				EventDispatcher.PlayerNameChanged_Event(name);
			}
		}
	}
	void ButtonEvent(string e)
	{
		Debug.Log(e);
		switch (e)
		{
			// Hides the menu and background, closes the game-over window, shows the game GUI and
			// then tells listeners to start.
			case "PLAY":
				dinamicBG.SetActiveRecursively(false);
				mainMenu.gameObject.SetActiveRecursively(false);
				windowGameOver.Close();
				
				gameGUI.SetActiveRecursively(true);
				SoundManager.PlayMusic("Music Game");
				EventDispatcher.StartGame_Event();
				break;
			case "HIGH_SCORE":
				windowHighScore.UpdateList();
				windowHighScore.mapPath.CalcPosition();
				windowHighScore.gameObject.SetActiveRecursively(true);
				mainMenu.gameObject.SetActiveRecursively(false);
				break;
			case "OPTIONS":
				// The two SliderEvent calls push the stored volumes into the sliders and their
				// percent labels before the sound window opens.
				GameManager.pause=true;
				
				SliderEvent("SOUND_VOLUME", SoundManager.soundVolume);
				SliderEvent("MUSIC_VOLUME", SoundManager.musicVolume);
				windowSound.gameObject.SetActiveRecursively(true);
				windowPause.gameObject.SetActiveRecursively(false);
				windowHelp.gameObject.SetActiveRecursively(false);
				mainMenu.gameObject.SetActiveRecursively(false);
				break;
			case "SET_NAME":
				// The current name button text pre-fills the keyboard; Update picks up the result
				// once it closes.
				keyboard = TouchScreenKeyboard.Open(buttonName.text);
				keyboardOpen=true;
				break;
				
			case "CLOSE_MAP":
				windowHighScore.gameObject.SetActiveRecursively(false);
				// Inside a running game closing the map resumes play; otherwise the main menu is
				// shown again.
				if (GameManager.play==true)
				{
					GameManager.pause=false;
				}
				else
				{
					mainMenu.gameObject.SetActiveRecursively(true);
					mainMenu.Open();
				}
				break;
			case "CLOSE_SOUND_PANEL":
				EventDispatcher.SaveData_Event();
				windowSound.gameObject.SetActiveRecursively(false);	
				// The background is active only outside a game (PLAY hides it, MAIN_MENU shows
				// it), so the menu returns only then; pause is cleared either way.
				if (dinamicBG.active) mainMenu.gameObject.SetActiveRecursively(true);
				if (dinamicBG.active) mainMenu.Open();
				GameManager.pause=false;
				break;
				
			
			case "PAUSE":
				// Toggles pause, shows the pause window only while paused and passes the flag to
				// SoundManager.
				GameManager.pause=!GameManager.pause;
				windowPause.gameObject.SetActiveRecursively(GameManager.pause);
				windowSound.gameObject.SetActiveRecursively(false);
				windowHelp.gameObject.SetActiveRecursively(false);
				
				SoundManager.Pause(GameManager.pause);
				break;
			case "RESTART":
				windowPause.gameObject.SetActiveRecursively(false);
				
				// Sound is unpaused and silenced before the restart event, so restarting from the
				// pause window does not leave audio paused.
				SoundManager.Pause(false);
				SoundManager.OffAllSounds();
				EventDispatcher.StartGame_Event();
				break;
			case "MAIN_MENU":
				windowPause.gameObject.SetActiveRecursively(false);
				windowSound.gameObject.SetActiveRecursively(false);
				windowGameEnd.gameObject.SetActiveRecursively(false);
				gameGUI.SetActiveRecursively(false);
				// play false with pause true is the menu state that CLOSE_MAP checks to reopen the
				// menu.
				GameManager.play=false;
				GameManager.pause=true;
				mainMenu.gameObject.SetActiveRecursively(true);
				mainMenu.Open();
				dinamicBG.SetActiveRecursively(true);
				
				SoundManager.Pause(false);
				SoundManager.OffAllSounds();
				SoundManager.PlayMusic("Music Menu");
				break;
			case "HELP":
				windowSound.gameObject.SetActiveRecursively(false);
				windowPause.gameObject.SetActiveRecursively(false);
				windowHelp.Open();
				break;
		}
	}
	void SliderEvent(string e, float v)
	{
		Debug.Log(e);
		switch (e)
		{
			case "SOUND_VOLUME":
				SoundManager.SetSoundVolume(v);
				windowSound.soundSlider.sliderValue=v;
				// Slider values 0..1 become whole percents, e.g. 0.456 gives 46 and the label
				// Sound 46%.
				int sound=Convert.ToInt32(v*100.0f);
				windowSound.soundText.text="Sound "+sound.ToString()+"%";
				break;
			case "MUSIC_VOLUME":
				SoundManager.SetMusicVolume(v);
				windowSound.musicSlider.sliderValue=v;
				int music=Convert.ToInt32(v*100.0f);
				windowSound.musicText.text="Music "+music.ToString()+"%";
				break;
		}
	}
	void PlayerNameChanged(string e)
	{
		// The name Player leaves the button text unchanged.
		if (e=="Player") return;
		buttonName.text=e;
	}
	void GameEnd()
	{
	 	windowPause.gameObject.SetActiveRecursively(false);
		windowSound.gameObject.SetActiveRecursively(false);
		GameManager.play=false;
		GameManager.pause=true;
		gameGUI.SetActiveRecursively(false);
		windowGameEnd.gameObject.SetActiveRecursively(true);

		// Restarts the end window's countdown; after 5 seconds it hides itself and opens the
		// game-over window.
		windowGameEnd.timer=5.0f;
		windowGameEnd.off=false;
	}
	void GameOver()
	{
		windowPause.gameObject.SetActiveRecursively(false);
		windowSound.gameObject.SetActiveRecursively(false);
		gameGUI.SetActiveRecursively(false);
		windowGameOver.Open();
		
		SoundManager.PlayMusic("Music Menu");
	}
	void Info(string e, Color color)
	{
		labelInfo.text=e;
		labelInfo.color=color;
		// Rewinding first restarts the TextInfo animation even if an earlier message is still
		// playing.
		labelInfo.transform.parent.animation.Rewind("TextInfo");
		labelInfo.transform.parent.animation.Play();
	}
	void FlyText(string text, Vector3 point, Color color)
	{
		// Converts the world point to screen pixels, then shifts it so the screen center is the
		// origin and sets z to the GUI camera's z plus 100.
		Vector3 p=Camera.mainCamera.WorldToScreenPoint(point);
		p=new Vector3(p.x-Screen.width/2f, p.y-Screen.height/2f, cameraGUI.transform.localPosition.z+100);
		// Each call makes a new copy, sets its text and color, plays its animation and destroys it
		// after two seconds.
		GameObject go=(GameObject)Instantiate(flyText.gameObject, p, Quaternion.identity);
		Transform trf=go.transform.FindChild("Text");
		trf.GetComponent<LabelSet>().text=text;
		trf.GetComponent<LabelSet>().color=color;
		trf.animation.Play();
		Destroy(go, 2.0f);
	}
	
	/// <summary>
	/// Set by SET_NAME and polled in Update until the keyboard closes.
	/// </summary>
	bool keyboardOpen;
	TouchScreenKeyboard keyboard;
}
