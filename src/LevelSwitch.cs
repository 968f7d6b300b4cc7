/*
 * Steps through the levels array while watching the car's distance in the current level. Near the
 * checkpoint it raises a road sign at 1000 units, starts parking at 500 and stops the car at 100.
 * Before that it puts up a town sign every 5000 units. StartGame and StartLevel both go through
 * SetLevel, which ends the game after the last level or else switches levels, saves the best score
 * and distance, and raises Clear.
 */
using UnityEngine;

public class LevelSwitch : MonoBehaviour 
{
	public Level[] levels;
	private Level curLevel;
	private int indexLevel;

	private float townPoint;
	private float nextTownSign;
	private float stepSign = 5000;
	private bool stop;
	private bool parking;
	private bool parkingSign;

	private void Start()
	{
		foreach(Level level in levels)
		{
			level.transform.FindChild("Bonuses").GetComponent<Bonuses>().Init();
			level.transform.FindChild("Insects").GetComponent<Insects>().Init();
			level.transform.FindChild("RoadObjects").GetComponent<RoadObjects>().Init();
			level.transform.FindChild("Trees").GetComponent<Trees>().Init();
			level.Off();
		}

		townPoint = levels[levels.Length-1].checkPoint;
		nextTownSign = stepSign;

		EventDispatcher.StartGame_AddEvent += StartGame;
		EventDispatcher.StartLevel_AddEvent += StartLevel;
	}

	private void Update()
	{
		if(GameManager.pause || !GameManager.play)
		{
			return;
		}

		if(curLevel == null)
		{
			return;
		}

		if(stop)
		{
			return;
		}

		// Checks run from nearest to farthest, and each reached stage returns early. Example with
		// checkPoint 12000: the sign appears past 11000, parking starts past 11500, and the car
		// stops past 11900.
		if(GameManager.car.distance > curLevel.checkPoint - 100)
		{
			stop = true;
			EventDispatcher.Info_Event("Checkpoint", Color.yellow);
			GameManager.car.stop = true;
			return;
		}

		if(parking)
		{
			return;
		}

		if(GameManager.car.distance > curLevel.checkPoint - 500)
		{
			parking = true;
			GameManager.car.parking = true;
			EventDispatcher.Parking_Event();
			return;
		}

		if(parkingSign)
		{
			return;
		}

		if(!parkingSign && GameManager.car.distance > curLevel.checkPoint - 1000)
		{
			parkingSign = true;
			EventDispatcher.RoadSign_Event(RoadSignType.Zapravka, string.Empty);
			return;
		}


		if(GameManager.car.distance > nextTownSign)
		{
			// The number counts the thousands left to the last level's checkpoint, rounded. With
			// townPoint 30000 and nextTownSign 5000 it reads "Crazy Town 25".
			EventDispatcher.RoadSign_Event(RoadSignType.Town, "Crazy Town " + System.Convert.ToInt32((townPoint - nextTownSign) / 1000));
			nextTownSign += stepSign;
		}
	}

	private void SetLevel()
	{
		stop = false;
		parking = false;
		parkingSign = false;

		if(curLevel != null)
		{
			curLevel.Off();
		}

		// Past the last level this raises only GameEnd. curLevel still refers to the level just
		// turned off, and Clear is not raised.
		if(indexLevel >= levels.Length)
		{
			EventDispatcher.GameEnd_Event();
			return;
		}

		curLevel = levels[indexLevel];
		curLevel.On();
		GameManager.pause = true;

		CalcCurScore();

		EventDispatcher.Button_Event("HIGH_SCORE");
		GameManager.curLevel = curLevel;


		EventDispatcher.Clear_Event();
	}

	private void StartGame()
	{
		indexLevel = 0;
		SetLevel();
		// curLevel is set inside SetLevel, so its start point can be read only after that call.
		GameManager.car.distance = curLevel.startPoint;
		nextTownSign = stepSign;
	}

	private void StartLevel()
	{
		GameManager.car.Restart();
		indexLevel ++;
		SetLevel();
	}

	private void CalcCurScore()
	{
		Player player = GameManager.car.transform.FindChild("Player").GetComponent<Player>();
		// Example: distance 4500.6 rounds to 4501, and adding a player score of 300 gives 4801.
		// Each stored value is replaced only when the new one is higher.
		int score = System.Convert.ToInt32(GameManager.car.distance) + player.score;
		DataLoader dataLoader = GameObject.Find("Game").GetComponent<DataLoader>();
		if(dataLoader.curUser.score < score)
		{
			dataLoader.curUser.score = score;
		}

		if(dataLoader.curUser.distance < GameManager.car.distance)
		{
			dataLoader.curUser.distance = System.Convert.ToInt32(GameManager.car.distance);
		}
	}
}
