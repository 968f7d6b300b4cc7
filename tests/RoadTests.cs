/*
 * Covers what comes down the road on level 1: bonus spawning and the fixed place of Water in that
 * order. It also covers each bonus type's effect on the car, glass and insects, the shield's
 * limits, health shared out over the glass, and obstacles with their signs and damage. Most cases
 * apply a bonus directly with EventDispatcher.Bonus_Event on a template from Template, rather than
 * driving into a spawned one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests
{
	static Bonus Template(BonusTypes type)
	{
		// The enum value's name forms the path, so it must match the template's child name
		// exactly, "Shild" included.
		return Session.Find<Bonus>("Level Switch/Level 1/Bonuses/" + type);
	}

	[Fact]
	public void ABonusComesDownTheRoadAndDrivingIntoItAppliesIt()
	{
		Session session = new Session();
		session.Drive();
		Assert.True(session.WaitFor(() => Session.Live("Level Switch/Level 1/Bonuses").Length > 0, 20));
		Transform bonus = Session.Live("Level Switch/Level 1/Bonuses").Single();
		// The first bonus spawns between x -100 and 99 and about 1900 to 2000 ahead, then moves
		// toward the car.
		Assert.InRange(bonus.localPosition.x, -100, 99);
		Assert.InRange(bonus.localPosition.z, 1900, 2000);
		float z = bonus.localPosition.z;
		session.Run("wait 0.5");
		Assert.True(bonus.localPosition.z < z);
		Assert.Single(Session.Live("Level Switch/Level 1/Bonuses"));

		Session.Car.transform.localPosition = new Vector3(bonus.localPosition.x, 0, 0);
		Bonus picked = bonus.GetComponent<Bonus>();
		// The pickup is detected from the log line that names the bonus transform, captured in the
		// session output.
		Assert.True(session.WaitFor(() => session.output.ToString().Contains(bonus.name + " (UnityEngine.Transform)"), 10));
		session.Run("wait 0.1");
		LabelSet info = Session.Find<LabelSet>("GUI/Info/Text Info");
		Assert.Equal((picked.bonusValueString, picked.infoColor), (info.text, info.color));
		Assert.True(picked.audio.isPlaying);
		// The picked bonus is destroyed between 2.8 and 3.0 s after pickup.
		session.Run("wait 2.8");
		Assert.False(picked == null);
		session.Run("wait 0.2");
		Assert.True(picked == null);
	}

	[Fact]
	public void EveryFourthBonusIsWater()
	{
		Session session = new Session();
		session.Drive();
		List<Bonus> seen = new List<Bonus>();
		// At most 2700 steps of 0.034 s, about 92 s, stopping once 8 distinct bonuses have been
		// seen.
		for (int i = 0; i < 30 * 90 && seen.Count < 8; i++)
		{
			// Keeps the car at 1000, before the 3000 to 4000 stretch where LevelTests sees
			// refuelling and the checkpoint. Health is refilled so the run cannot end.
			Session.Car.distance = 1000;
			Session.Car.health = 100;
			session.Run("wait 0.034");
			foreach (Transform t in Session.Live("Level Switch/Level 1/Bonuses"))
			{
				if (!seen.Contains(t.GetComponent<Bonus>())) seen.Add(t.GetComponent<Bonus>());
			}
		}
		Assert.Equal(8, seen.Count);
		// Indexes 3 and 7 are the 4th and 8th bonuses in order of first sight.
		Assert.Equal(BonusTypes.Water, seen[3].bonusTypes);
		Assert.Equal(BonusTypes.Water, seen[7].bonusTypes);
	}

	[Fact]
	public void EachBonusDoesWhatItsHandlersSay()
	{
		Session session = new Session();
		session.Drive();
		session.Run("wait 3");
		Car car = Session.Car;
		car.health = 50;
		car.energy = 60;
		EventDispatcher.Bonus_Event(Template(BonusTypes.Health));
		EventDispatcher.Bonus_Event(Template(BonusTypes.Energy));
		// 50 + 30 gives 80 health, and energy goes from 60 to 100. A second Health bonus is capped
		// at 100.
		Assert.Equal((80f, 100f), (car.health, car.energy));
		EventDispatcher.Bonus_Event(Template(BonusTypes.Health));
		Assert.Equal(100, car.health);

		EventDispatcher.Damage_Event(10, Camera.mainCamera.transform.position + new Vector3(0, 0, 15), Session.Find("Blood").transform);
		EventDispatcher.Bonus_Event(Template(BonusTypes.Water));
		Assert.True(car.cleaner.animation.isPlaying);
		session.Run("wait 0.4");
		// The wiper clears the blood decal within 0.4 s.
		Assert.Empty(Session.Find("Game/Car/Glass/Blood Plane").transform.Cast<Transform>());

		EventDispatcher.Bonus_Event(Template(BonusTypes.Insects));
		Transform[] insects = Session.Find("Game/Car/Insects").transform.Cast<Transform>().ToArray();
		// Five insects of one type are added, counted by the name of the last child.
		Assert.Equal(5, insects.Count(t => t.name == insects.Last().name));

		EventDispatcher.Bonus_Event(Template(BonusTypes.Nitro));
		Assert.True(insects.All(t => t.GetComponent<Insect>().removing));
		session.Run("wait 2");
		// Nitro marks every insect for removal and holds speed between 150 and 200. Its countdown
		// reads "3" after 2 s and is hidden after 5.1 s.
		Assert.InRange(car.speed, 150, 200);
		Assert.Equal("3", car.labelNitro.text);
		Assert.True(car.labelNitro.transform.parent.gameObject.active);
		session.Run("wait 3.1");
		Assert.False(car.labelNitro.transform.parent.gameObject.active);
		Assert.Equal(0, Session.Find("Game/Car/Insects").transform.childCount);

		EventDispatcher.Bonus_Event(Template(BonusTypes.Star));
		Assert.Equal("1", Session.Find<Player>("Game/Car/Player").starsText.text);

		float x = car.transform.localPosition.x;
		EventDispatcher.Bonus_Event(Template(BonusTypes.Oil));
		session.Run("key LeftArrow 1");
		float moved = car.transform.localPosition.x - x;
		session.Run("key LeftArrow 1.1");
		// Whichever way the first second of LeftArrow moved the car, the following 1.1 s must not
		// bring it back past where it was.
		Assert.True(moved > 0 ? car.transform.localPosition.x >= x : car.transform.localPosition.x <= x + moved);

		float health = car.health;
		EventDispatcher.Bonus_Event(Template(BonusTypes.Stone));
		Assert.Equal(health - 20, car.health);
		session.Run("wait 0.1");
		// Stone takes 20 health and brings speed to about 10 within 0.1 s.
		Assert.Equal(10, car.speed, 0);
	}

	[Fact]
	public void TheShieldBlocksDamageUnderAThousandForTenSeconds()
	{
		Session session = new Session();
		session.Drive();
		Car car = Session.Car;
		EventDispatcher.Bonus_Event(Template(BonusTypes.Shild));
		// Under the shield, 999 damage changes nothing. 1000 still kills and sets game-over type
		// 1.
		EventDispatcher.Damage_Event(999, Vector3.zero, null);
		Assert.Equal(100, car.health);
		session.Run("wait 1");
		// The label counts down whole seconds from 10, so it reads "9" after one.
		Assert.Equal("9", car.labelShild.text);
		EventDispatcher.Damage_Event(1000, Vector3.zero, null);
		Assert.Equal(0, car.health);
		Assert.Equal(1, GameManager.typeGameOver);

		session = new Session();
		session.Drive();
		EventDispatcher.Bonus_Event(Template(BonusTypes.Shild));
		session.Run("wait 10.1");
		Assert.False(Session.Car.labelShild.transform.parent.gameObject.active);
		EventDispatcher.Damage_Event(30, Vector3.zero, null);
		// After 10.1 s the shield is off, and 30 damage takes health from 100 to 70.
		Assert.Equal(70, Session.Car.health);
	}

	[Fact]
	public void HealthHealsTheGlassRoundTheQuarters()
	{
		Session session = new Session();
		session.Drive();
		Glass glass = Session.Find<Glass>("Game/Car/Glass");
		glass.damageGlasses = new[] { 40, 0, 9, 30 };
		EventDispatcher.Bonus_Event(Template(BonusTypes.Health));
		// 40 becomes 32, 9 becomes 2 and 30 becomes 23, while the undamaged quarter stays at 0.
		Assert.Equal(new[] { 32, 0, 2, 23 }, glass.damageGlasses);
		Assert.Equal("crack 2", glass.glasses[0].material.name);
		// Crack stages follow the healed values: 32 shows "crack 2" and 2 shows "crack 0".
		Assert.Equal("crack 0", glass.glasses[2].material.name);
	}

	[Fact]
	public void ObstaclesComeAfterTheirSignAndDrivingIntoOneHurts()
	{
		Session session = new Session();
		RoadObjects roadObjects = Session.Find<RoadObjects>("Level Switch/Level 1/RoadObjects");
		session.Drive();
		// With the refuelling template first, the obstacles after it still come.
		roadObjects.objects = roadObjects.objects.Reverse().ToArray();
		Car car = Session.Car;
		car.distance = 390;
		session.Run("wait 0.1");
		// No Repair sign at 390; crossing 410 logs "Repair" and places its sign 1900 to 2000
		// ahead.
		Assert.DoesNotContain(Session.Live("Road Signs"), t => t.name == "Sign Repair(Clone)");
		car.distance = 410;
		Assert.Contains("Repair", session.Run("wait 0.1"));
		Transform sign = Session.Live("Road Signs").Single(t => t.name == "Sign Repair(Clone)");
		Assert.InRange(sign.localPosition.z, 1900, 2000);
		Assert.True(session.WaitFor(() => Session.Live("Level Switch/Level 1/RoadObjects").Length > 0, 30));
		Transform repair = Session.Live("Level Switch/Level 1/RoadObjects").Single();
		// Centring the car puts it in the obstacle's path.
		car.transform.localPosition = new Vector3(0, 0, 0);
		float health = car.health;
		Assert.Equal("repair", repair.FindChild("Model").FindChild("Body").renderer.material.name);
		Assert.True(session.WaitFor(() => repair == null, 10));
		Assert.Contains("Repair(Clone) (UnityEngine.Transform)", session.output.ToString());
		Assert.True(session.WaitFor(() => sign == null, 10));
		// The collision takes 30 health; the sign is gone within 10 s after the obstacle.
		Assert.Equal(health - 30, car.health);
		Assert.False(repair.GetComponent<RoadObject>().audio.isPlaying);

		RoadObject template = Session.Find<RoadObject>("Level Switch/Level 1/RoadObjects/TwoWay");
		Transform twoWay = template.Add(template.transform.parent).transform;
		Assert.Contains(twoWay.FindChild("Model").FindChild("Body").renderer.material.name, new[] { "car red", "car blue", "car white" });
		// At x 90 the car misses the oncoming car, which must pass z -1100 with its sound playing.
		car.transform.localPosition = new Vector3(90, 0, 0);
		Assert.True(session.WaitFor(() => twoWay.localPosition.z < -1100, 10));
		Assert.True(twoWay.GetComponent<RoadObject>().audio.isPlaying);
		template.Add(template.transform.parent);
		car.transform.localPosition = new Vector3(0, 0, 0);
		EventDispatcher.Bonus_Event(Session.Find<Bonus>("Level Switch/Level 1/Bonuses/Shild"));
		// A second oncoming car hits the centred car and empties its health despite the shield,
		// ending the game with type 1.
		Assert.True(session.WaitFor(() => car.health == 0, 10));
		Assert.Equal(1, GameManager.typeGameOver);
	}

	[Fact]
	public void OnLevelTwoAnObstacleUnlocksOnlyPastItsShare()
	{
		Session session = new Session();
		session.Drive();
		Session.Car.distance = 3600;
		Assert.True(session.WaitFor(() => GameManager.curLevel == Session.Find<Level>("Level Switch/Level 2"), 30));
		// The tap closes level 2's map; the car starts the level at 4000.
		session.Run("tap 640 95", "wait 0.5");
		Assert.False(Session.Find<RoadObject>("Level Switch/Level 2/RoadObjects/Repair").respawn);
		Session.Car.distance = 4390;
		session.Run("wait 0.1");
		Assert.False(Session.Find<RoadObject>("Level Switch/Level 2/RoadObjects/Repair").respawn);
		Session.Car.distance = 4410;
		session.Run("wait 0.1");
		// The Repair template starts respawning only past 4410, that is 410 into level 2.
		Assert.True(Session.Find<RoadObject>("Level Switch/Level 2/RoadObjects/Repair").respawn);
	}
}
