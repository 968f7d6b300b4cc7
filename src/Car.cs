/*
 * Runs the player's car. Each frame it eases speed toward a cap and turns it into the shared
 * scroll step GameManager.deltaMove. It steers sideways from touch, mouse, arrow keys or tilt, and
 * slows and shakes the car near the road edges. Bonus and damage handlers registered in Start
 * change health, energy and the timers that Update counts down. In parking mode steering is
 * automatic, and once the car stops the level ends at the checkpoint distance.
 */
using UnityEngine;
using System;

public class Car : MonoBehaviour 
{
	public	Transform		well;
	public	Transform		cleaner;
	public	float			wellRotation;
	public	LabelSet		labelSpeed;
	public	LabelSet		labelDistance;
	public	BarSet			barHealth;
	public	BarSet			barEnergy;
	public	LabelSet		labelNitro;
	public	LabelSet		labelShild;
	public	float			health;
	public	float			healthMax;
	public	float			energy;
	public	float			energyAdd;
	public	float			energyMax;
	public	float			speed;
	public	float			speedMax;
	public	float			curSpeedMax;
	public	float			timeNitro;
	public	float			timeShild;
	public	float			timeOil;
	int 					directOil;
	public	float			timer;
	public	float			distance;
	/// <summary>
	/// Half-width of the road: x is clamped to ±roadSide, and the slowdown zone starts at 80% of
	/// it.
	/// </summary>
	float 					roadSide = 120;
	float					carY;
	float					timeVibration;
	Camera					cameraGUI;
	float					gorizontMove;
	public	bool 			stop;
	public	bool			parking;
	public	LabelSet		debug;
	void Start() 
	{
		cameraGUI = GameObject.Find("Camera GUI").GetComponent<Camera>();
		curSpeedMax = speedMax;
		carY = transform.localPosition.y;
		EventDispatcher.StartGame_AddEvent 		+= StartGame;
		EventDispatcher.GameEnd_AddEvent 		+= GameEnd;
		EventDispatcher.Damage_AddEvent 		+= Damage;
		EventDispatcher.Bonus_AddEvent 			+= Bonus;
	}
	void Update() 
	{
		if((GameManager.pause)||(!GameManager.play))
			return;
		timer += Time.deltaTime;
		// Engine pitch rises linearly with speed, reaching 3.5 at speedMax, and is silenced at
		// speed 1 or below.
		if(speed <= 1)
			audio.pitch = 0;
		else
			audio.pitch = speed/speedMax*3 + 0.5f;
		if(timeShild > 0)
		{
			timeShild -= Time.deltaTime;
			if(timeShild <= 0)
			{
				labelShild.transform.parent.gameObject.SetActiveRecursively(false);
			}
			else
				labelShild.text = System.Convert.ToInt32(timeShild).ToString();
		}
		if((!parking)&&(timeNitro > 0))
		{
			// Nitro pulls speed toward twice speedMax, closing 2.5·dt of the gap each frame: with
			// speed 100, speedMax 100 and dt 0.02, speed becomes 105.
			speed -= (speed - speedMax*2)/2 * Time.deltaTime*5;
			timeNitro -= Time.deltaTime;
			if(timeNitro <= 0)
			{
				labelNitro.transform.parent.gameObject.SetActiveRecursively(false);
			}
			else
				labelNitro.text = System.Convert.ToInt32(timeNitro).ToString();
		}
		else
		{
			// Below the cap speed rises slowly (gap/40); above it, speed falls eight times faster
			// (gap/5).
			if(speed < curSpeedMax)
				speed -= (speed - curSpeedMax)/40 * Time.deltaTime*5;
			else
				speed -= (speed - curSpeedMax)/5 * Time.deltaTime*5;
		}
		float deltaMove = speed*Time.deltaTime;
		distance += deltaMove;
		// distance keeps the raw units; the step shared through GameManager is that amount divided
		// by 500.
		deltaMove = deltaMove/500;
		GameManager.deltaMove = deltaMove;
		energy += energyAdd * Time.deltaTime;
		if(energy > energyMax)
			energy = energyMax;
		labelSpeed.text = System.Convert.ToInt16(speed).ToString() + " km/h";
		// Shown distance is rounded to the nearest hundred: 1260 gives 1300.
		labelDistance.text = (System.Convert.ToInt32(distance/100)*100).ToString() + " m";
		barHealth.barValue = health/healthMax;
		barEnergy.barValue = energy/energyMax;
		if(parking)
		{
			// When parked, stop holds a fixed steer and a zero cap; otherwise the car drifts
			// toward x = roadSide/2 with a cap of 40.
			if(stop)
			{
				gorizontMove = 0.2f;
				curSpeedMax = 0;
			}
			else
			{
				if(transform.localPosition.x > roadSide/2)
					gorizontMove = Mathf.Lerp(gorizontMove, -0.1f, Time.deltaTime);
				else
					gorizontMove = Mathf.Lerp(gorizontMove, 0.1f, Time.deltaTime);
				curSpeedMax = 40;
			}
		}
		else
			WellRotation();
		// The well's x component follows -gorizontMove directly, and the car body then gets a
		// tenth of it as z to lean into the turn.
		Quaternion targetRot = new Quaternion(-gorizontMove, well.localRotation.y, well.localRotation.z, well.localRotation.w);
		well.localRotation = Quaternion.Lerp(well.localRotation, targetRot, Time.deltaTime*10);
		transform.localRotation = new Quaternion(transform.localRotation.x, transform.localRotation.y, 0, transform.localRotation.w);
		transform.Translate(gorizontMove*deltaMove*2000, 0, 0);
		if(transform.localPosition.x < -roadSide)
		{
			transform.localPosition = new Vector3(-roadSide, transform.localPosition.y, transform.localPosition.z);
		}
		if(transform.localPosition.x > roadSide)
		{
			transform.localPosition = new Vector3(roadSide, transform.localPosition.y, transform.localPosition.z);
		}
		transform.localRotation = new Quaternion(transform.localRotation.x, transform.localRotation.y, well.localRotation.x/10, transform.localRotation.w);
		// Parking ends the level once speed drops to 1 or below, and skips the edge slowdown
		// below.
		if(parking)
		{
			if(speed <= 1)
			{
				GameManager.pause = true;
				distance = GameManager.curLevel.checkPoint;
				EventDispatcher.EndLevel_Event();
			}
			return;
		}
		float border = 0.8f;
		float carPosition = Mathf.Abs(transform.localPosition.x);
		if(carPosition < roadSide*border)
		{
			curSpeedMax = speedMax;
			Vibration(0);
		}
		else
		{
			// Past 80% of roadSide the cap falls linearly to 10% of speedMax at the edge: at x =
			// 108 with roadSide 120 the cap is 0.55·speedMax and the shake level is 0.225.
			curSpeedMax = speedMax*(1 - (roadSide - roadSide*border - (roadSide - carPosition))/(roadSide - roadSide*border)*0.9f);
			Vibration((1 - curSpeedMax/speedMax)/2);
		}

		// A stone hit pins speed to a tenth of speedMax and shakes fully for its 0.3 seconds.
		if(timeVibration > 0)
		{
			timeVibration -= Time.deltaTime;
			speed = speedMax/10;
			Vibration(1);
		}
	}
	
	void WellRotation()
	{
		// Oil overrides all input with a fixed steer in a random direction.
		if(timeOil > 0)
		{
			timeOil -= Time.deltaTime;
			gorizontMove = 0.3f * directOil;
			return;
		}
		gorizontMove = 0;
		if(Input.touchCount > 0)
		{
			// Every touch is tested; the last one that hits the car sets the steer.
			foreach(Touch touch in Input.touches)
			{
				CheckWell(touch.position);
			}
		}
		else
		{
			if(Input.GetMouseButton(0))
			{
				CheckWell(Input.mousePosition);
			}
		}
		// Arrow keys are checked after touch and mouse, so they win; if both are held, right wins.
		if(Input.anyKey)  
		{
			if(Input.GetKey(KeyCode.LeftArrow)) 
			{
				gorizontMove = -0.3f;
			}
			if(Input.GetKey(KeyCode.RightArrow)) 
			{
				gorizontMove = 0.3f;
			}
		}
		if(gorizontMove == 0)
		{
			Giro();
		}
	}
	void CheckWell(Vector2 point)
	{
		RaycastHit hit;
		Ray ray = cameraGUI.ScreenPointToRay(point);
		if(Physics.Raycast(ray, out hit, 100))
		{
			// Only a hit on an object with the car's name steers; the amount is the hit's x offset
			// from the well, divided by 500.
			if(hit.transform.gameObject.name == gameObject.name)
				gorizontMove = (hit.point.x - well.localPosition.x*well.parent.localScale.x)/500;
		}
	}
	void Giro()
	{
		// Tilt is clamped to ±0.15 and mapped to ±1.5 with the opposite sign; the steer moves a
		// quarter of the way there, so 0.1 from rest gives -0.25.
		float rot = Input.acceleration.y;
		if(rot > 0.15f)
			rot = 0.15f;
		if(rot < -0.15f)
			rot = -0.15f;
		rot *= -10;
		gorizontMove -= (gorizontMove - rot)/4;
	}
	void Damage(int damage, Vector3 point, Transform blood)
	{
		// An active shield blocks hits under 1000; hits of 1000 or more always land and, if fatal,
		// set typeGameOver to 1 instead of 2.
		if((timeShild > 0)&&(damage < 1000))
			return;
		health -= damage;
		if(health <= 0)
		{
			health = 0;
			if(damage >= 1000)
			{
				GameManager.typeGameOver = 1;
			}
			else
				GameManager.typeGameOver = 2;
			GameManager.play = false; 	
			GameManager.pause = true; 		
			EventDispatcher.CarDamage_Event();
		}	
	}
	
	void Vibration(float level)
	{
		// Level 0 puts the car back at its rest height; otherwise y jitters by up to level·5
		// either way.
		if(level == 0)
			transform.localPosition = new Vector3(transform.localPosition.x, carY, transform.localPosition.z);
		else
			transform.localPosition = new Vector3(transform.localPosition.x, UnityEngine.Random.Range(carY - level*5, carY + level*5), transform.localPosition.z);
	}
	
	void Bonus(Bonus bonus)
	{
		switch(bonus.bonusTypes)
		{
		case BonusTypes.Health:
			health += bonus.bonusValue;
			if(health > healthMax)
				health = healthMax;
			break;
		case BonusTypes.Energy:
			energy += bonus.bonusValue;
			if(energy > energyMax)
				energy = energyMax;
			break;
		case BonusTypes.Water:
			cleaner.animation.Play();
			break;
		case BonusTypes.Nitro:
			labelNitro.transform.parent.gameObject.SetActiveRecursively(true);
			timeNitro = bonus.bonusValue;
			Transform insects = transform.FindChild("Insects");
			foreach(Transform insect in insects)
			{
				insect.GetComponent<Insect>().removing = true;
			}
			break;
		case BonusTypes.Shild:
			labelShild.transform.parent.gameObject.SetActiveRecursively(true);
			timeShild = bonus.bonusValue;
			break;
		case BonusTypes.Oil:
			timeOil = bonus.bonusValue;
			directOil = -1;
			// Oil direction is -1 or 1 with equal odds.
			if(UnityEngine.Random.Range(0, 2) == 0)
				directOil = 1;
			break;
		case BonusTypes.Stone:
			timeVibration = 0.3f;
			// Stone damage goes through the same Damage event, so a shield blocks it when it is
			// under 1000.
			EventDispatcher.Damage_Event(System.Convert.ToInt32(bonus.bonusValue), Vector3.zero, null);
			speed = 10;
			break;
		}
	}
	public void Restart()
	{
		stop = false;
		parking = false;
		gorizontMove 	= 0;
		speed 			= 0;
		timeNitro 		= 0;
		timeShild 		= 0;
		timeVibration 	= 0;
		timeOil		 	= 0;
		// Places the car at x = roadSide/2 with full health and half energy; timer and distance
		// are left as they were.
		transform.localPosition = new Vector3(roadSide/2, carY, transform.localPosition.z);
		health = healthMax;
		energy = energyMax/2;
		labelNitro.transform.parent.gameObject.SetActiveRecursively(false);
		labelShild.transform.parent.gameObject.SetActiveRecursively(false);
		SoundManager.Play(gameObject);
		audio.pitch = 0;
	}
	void StartGame()
	{
		// Unlike a plain Restart, a new game also clears timer and distance.
		timer = 0;
		distance = 0;
		Restart();
	}
	void GameEnd(){}
}
