/*
 * Fills the game-over window from the finished run, finding GameManager, Car and Player by object
 * name. It then raises the current user's best score and distance where beaten, and saves.
 */
using UnityEngine;

public class WindowGameOver : MonoBehaviour 
{
	public LabelSet labelKomar;
	public LabelSet labelMuxa;
	public LabelSet labelOsa;
	public LabelSet labelBug;
	public LabelSet labelDistance;
	public LabelSet labelSpeed;
	public LabelSet labelAccuracy;
	public LabelSet labelTotal;
	public WindowCarDamage	winCarDamage;
	void Start () 
	{
	}
	public void Open()
	{
		winCarDamage.Open(GameManager.typeGameOver);
		gameObject.SetActiveRecursively(true);
		GameManager gameManager = GameObject.Find("Game").GetComponent<GameManager>();
		Car 		car 		= gameManager.transform.FindChild("Car").GetComponent<Car>();
		Player 		player 		= car.transform.FindChild("Player").GetComponent<Player>();
		labelKomar.text 	= gameManager.komar.ToString();
		labelMuxa.text 		= gameManager.muxa.ToString();
		labelOsa.text 		= gameManager.osa.ToString();
		labelBug.text 		= gameManager.bug.ToString();
		labelDistance.text 	= System.Convert.ToInt32(car.distance).ToString() + " m";
		// Average speed is distance over seconds, so 3000 over 100 gives 30; with a zero timer the
		// label keeps its old text.
		if(car.timer != 0)
			labelSpeed.text 	= System.Convert.ToInt32(car.distance/car.timer).ToString() + " km/h";
		// Total is the rounded distance plus the player's score.
		int total = System.Convert.ToInt32(car.distance) + player.score;
		labelTotal.text = "Total: " + total.ToString();
		
		DataLoader dataLoader = GameObject.Find("Game").GetComponent<DataLoader>();
		// Best score and best distance are kept separately, so they can come from different runs.
		if(dataLoader.curUser.score < total)
		{
			dataLoader.curUser.score = total;
		}
		if(dataLoader.curUser.distance < car.distance)
		{
			dataLoader.curUser.distance = System.Convert.ToInt32(car.distance);
		}
		dataLoader.SaveData();
	}
	public void Close()
	{
		gameObject.SetActiveRecursively(false);
	}
}
