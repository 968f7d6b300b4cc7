/*
 * Keeps the player's score and star count and shows each in its label. Score events add to the
 * score, which resets only on StartGame. Stars come from Star bonuses and reset on every Clear,
 * which happens once per level. The EndLevel and GameOver handlers are subscribed but do nothing.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	public string playerName;
	public int score;
	public int stars;
	public LabelSet scoreText;
	public LabelSet starsText;

	private void Start()
	{
		EventDispatcher.StartGame_AddEvent += StartGame;
		EventDispatcher.Score_AddEvent += Score;
		EventDispatcher.Bonus_AddEvent += Bonus;
		EventDispatcher.EndLevel_AddEvent += EndLevel;
		EventDispatcher.GameOver_AddEvent += GameOver;
		EventDispatcher.Clear_AddEvent += Clear;
		// Adding nothing draws the label with the starting score.
		Score(0);
	}

	private void Update()
	{

	}

	private void StartGame()
	{
		score = 0;
		scoreText.text = score.ToString();
	}

	private void Score(int e)
	{
		score += e;
		scoreText.text = score.ToString();
	}

	private void EndLevel()
	{
		
	}

	private void GameOver()
	{

	}

	private void Clear()
	{
		stars = 0;
		starsText.text = stars.ToString();
	}

	private void Bonus(Bonus bonus)
	{
		switch(bonus.bonusTypes)
		{
			case BonusTypes.Star:
				// A fractional bonusValue is rounded to the nearest whole number, with halves
				// going to the even one.
				stars +=System.Convert.ToInt32(bonus.bonusValue);
				starsText.text = stars.ToString();
				break;
		}
	}


}
