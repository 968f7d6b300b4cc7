/*
 * Holds shared game state in static fields that other scripts read directly: the play and pause
 * flags, the car, the current level and the combo count. It counts killed insects by type for one
 * run and keeps a kill combo going for one second from its first kill.
 */
using UnityEngine;

// Deals with events
public class GameManager : MonoBehaviour 
{
	public static bool play;
	public static bool pause;
	public static float deltaMove;
	public static float startPoint = 2000;
	public int komar;
	public int muxa;
	public int osa;
	public int bug;
	
	public static Car car;
	public static Level curLevel;

	public static int combo;
	public float comboTime;

	public static int typeGameOver;

 	void Start () 
	{
		car = transform.FindChild("Car").GetComponent<Car>();
		GetComponent<DataLoader>().LoadData();
		SoundManager.PlayMusic("Music Menu");

		EventDispatcher.StartGame_AddEvent += StartGame;
		EventDispatcher.InsectDie_AddEvent += InsectDie;
		EventDispatcher.GameOver_AddEvent += GameOver;
		EventDispatcher.EndLevel_AddEvent += EndLevel;
	}

	private void Update()
	{
		// comboTime stops counting once it drops below zero, so any negative value means no combo
		// is running.
		if(comboTime < 0)
		{
			return;
		}

		comboTime -= Time.deltaTime;
	}

	private void StartGame()
	{
		komar = 0;
		muxa = 0;
		osa = 0;
		bug = 0;
		play = true;
	}

	private void GameOver()
	{
		play = false;
		pause = true;
	}

	private void EndLevel()
	{
		SoundManager.OffAllSounds();
		// Raising StartLevel here runs LevelSwitch's switch to the next level before this handler
		// returns.
		EventDispatcher.StartLevel_Event();
	}

	private void InsectDie(InsectType type)
	{
		Combo();

		switch(type)
		{
			case InsectType.Komar:
				komar++;
				break;
			case InsectType.Muxa:
				muxa++;
				break;
			case InsectType.Osa:
				osa++;
				break;
			case InsectType.Bug:
				bug++;
				break;
		}
	}

	private void Combo()
	{
		// Example: a kill with no chain running sets comboTime to 1 and combo to 1. A second kill
		// 0.4 s later leaves comboTime near 0.6 and shows "Combo x2". Later kills do not extend
		// the window.
		if(comboTime < 0)
		{
			comboTime = 1;
			combo = 1;
		}
		else
		{
			combo ++;
			EventDispatcher.Info_Event("Combo x" + combo, Color.green);
			SoundManager.Play(gameObject);
		}
	}
}
