/*
 * Drives the levels from start to end. The tests cover the refuel sign, parking and checkpoint
 * that close level 1, and the switch to level 2 with its reset of car, glass and stars. They also
 * cover the end after the last checkpoint, game over from lost health, and what each run writes to
 * the data file. Tests reach later stretches by writing car.distance directly instead of driving
 * there. Finish does this and then waits, keeping the car alive, until the level changes or play
 * stops.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// A level number with no matching object makes Session.Find return null, and the GetComponent
	/// call then throws.
	/// </summary>
	static Level Level(int n)
	{
		return Session.Find<Level>("Level Switch/Level " + n);
	}

	// Drives the last stretch of the level from the distance given, until the next level's map opens.
	static void Finish(Session session, float from)
	{
		Session.Car.distance = from;
		Level level = GameManager.curLevel;
		// The assignment inside the condition refills health to 100 on every check, so insects and
		// obstacles cannot end the run while waiting. It parses as (true && level changed) ||
		// !play, so the wait stops on a level change or on game end, within 40 s.
		Assert.True(session.WaitFor(() => (Session.Car.health = 100) > 0 && GameManager.curLevel != level || !GameManager.play, 40));
	}

	[Fact]
	public void TheRefuelSignParkingAndTheCheckpointLeadToTheNextLevel()
	{
		Session session = new Session();
		session.Drive();
		Car car = Session.Car;
		// Glass damage, blood and a star are set up now so the level switch can later be shown to
		// clear them.
		EventDispatcher.Damage_Event(10, Camera.mainCamera.transform.position + new Vector3(0, 0, 15), Session.Find("Blood").transform);
		EventDispatcher.Bonus_Event(Session.Find<Bonus>("Level Switch/Level 1/Bonuses/Star"));
		car.distance = 2950;
		Assert.True(session.WaitFor(() => Session.Live("Road Signs").Any(t => t.name == "Sign Zapravka(Clone)"), 5));
		// Starting from 2950, the refuel sign must appear while the distance is still between 3000
		// and 3100.
		Assert.InRange(car.distance, 3000, 3100);
		Assert.False(car.parking);
		// Health is held at 100 each frame so the run survives up to 20 s of driving until parking
		// starts, expected between 3500 and 3600.
		Assert.True(session.WaitFor(() => (car.health = 100) > 0 && car.parking, 20));
		Assert.InRange(car.distance, 3500, 3600);
		Assert.Contains(Session.Live("Level Switch/Level 1/RoadObjects"), t => t.name == "Zapravka(Clone)");
		Transform[] insects = Session.Find("Game/Car/Insects").transform.Cast<Transform>().ToArray();
		session.Run("wait 3");
		// Insects already on the glass when parking starts must still be there 3 s later.
		Assert.Subset(insects.ToHashSet(), Session.Find("Game/Car/Insects").transform.Cast<Transform>().ToHashSet());
		Assert.InRange(car.speed, 40, 60);
		Assert.InRange(car.transform.localPosition.x, 55, 65);
		Assert.True(session.WaitFor(() => (car.health = 100) > 0 && car.stop, 20));
		Assert.InRange(car.distance, 3900, 3950);
		Assert.Equal("Checkpoint", Session.Find<LabelSet>("GUI/Info/Text Info").text);
		// Set to 50 so the next level's reset to 100 can be seen.
		car.health = 50;

		Assert.True(session.WaitFor(() => GameManager.curLevel == Level(2), 10));
		session.Run("wait 0.1");
		// The distance snaps to exactly 4000 at the level start, and speed, parking, stop and
		// health are all reset.
		Assert.Equal(4000, car.distance);
		Assert.Equal((0f, false, false, 100f), (car.speed, car.parking, car.stop, car.health));
		DataLoader loader = Session.Find<DataLoader>("Game");
		Assert.Equal(4000, loader.curUser.distance);
		Assert.True(loader.curUser.score >= 4000);
		Assert.True(Level(2).gameObject.active && !Level(1).gameObject.active);
		Assert.True(GameManager.pause);
		MapPath map = Session.Find<MapPath>("GUI/Window High Score/Map");
		Assert.True(map.gameObject.active);
		// The flag sits 50 units left of the first cube of Path 2, and flagEnd sits at the same x.
		Assert.Equal(Session.Find("GUI/Window High Score/Map/Path 2/Cube 1").transform.position.x - 50, map.flag.position.x, 3);
		Assert.Equal(map.flag.position.x, map.flagEnd.position.x, 3);
		Assert.All(Session.Find<Glass>("Game/Car/Glass").damageGlasses, d => Assert.Equal(0, d));
		Assert.Empty(Session.Find("Game/Car/Glass/Blood Plane").transform.Cast<Transform>());
		Assert.Equal("0", Session.Find<Player>("Game/Car/Player").starsText.text);
		// Level-1 templates stop respawning once level 2 is current.
		Assert.False(Session.Find<Insect>("Level Switch/Level 1/Insects/Komar").respawn);
		Assert.False(Session.Find<RoadObject>("Level Switch/Level 1/RoadObjects/Repair").respawn);

		// This tap closes the map, as Drive's last command does. A town sign should then appear
		// within 2 s of reaching 4980.
		session.Run("tap 640 95");
		car.distance = 4980;
		Assert.True(session.WaitFor(() => Session.Live("Road Signs").Any(t => t.name == "Sign Town(Clone)"), 2));
		Assert.Equal("Crazy Town 7", Session.Live("Road Signs").First(t => t.name == "Sign Town(Clone)").FindChild("Text").GetComponent<LabelSet>().text);
	}

	[Fact]
	public void AfterTheLastCheckpointTheGameEndsAndShowsTheRun()
	{
		Session session = new Session();
		session.Drive();
		// The three Finish calls end the stretches just before 4000, 8000 and 12000. The game-over
		// window then reports 12000 m.
		Finish(session, 3300);
		session.Run("tap 640 95");
		Session.Car.distance = 4980;
		Assert.True(session.WaitFor(() => Session.Live("Road Signs").Any(t => t.name == "Sign Town(Clone)"), 2));
		Finish(session, 7300);
		session.Run("tap 640 95");
		Session.Car.distance = 9980;
		Assert.True(session.WaitFor(() => Session.Live("Road Signs").Any(t => t.name == "Sign Town(Clone)"), 2));
		Assert.Equal("Crazy Town 2", Session.Live("Road Signs").First(t => t.name == "Sign Town(Clone)").FindChild("Text").GetComponent<LabelSet>().text);
		Finish(session, 11300);

		Assert.False(GameManager.play);
		Assert.False(Session.Find("GUI/Game GUI").active);
		Assert.True(Session.Find("GUI/Window Game End").active);
		// The end window stays up for about 5 s: still shown at 4.9 s, and replaced by Game Over
		// at 5.1 s.
		session.Run("wait 4.9");
		Assert.False(Session.Find("GUI/Window Game Over").active);
		session.Run("wait 0.2");
		Assert.False(Session.Find("GUI/Window Game End").active);
		WindowGameOver gameOver = Session.Find<WindowGameOver>("GUI/Window Game Over");
		Assert.True(gameOver.gameObject.active);
		Assert.Equal("12000 m", gameOver.labelDistance.text);
		Assert.Contains("distance=\"12000\"", File.ReadAllText(session.DataFile));
	}

	[Fact]
	public void DamageToNothingEndsTheGameAndShowsTheRun()
	{
		Session session = new Session();
		session.Drive();
		session.Run("wait 2");
		Car car = Session.Car;
		car.health = 5;
		// No refill here, so ordinary damage must take the 5 health down to 0 within 20 s.
		Assert.True(session.WaitFor(() => car.health == 0, 20));
		Assert.False(GameManager.play);
		Assert.True(Session.Find("Game/Car/Glass/Crack Over").active);
		Assert.True(Session.Find("Game/Car/Glass/Crack Over").audio.isPlaying);
		Assert.False(Session.Find("Music/Music Game").audio.isPlaying);
		// The game GUI stays up for about 4 s after the crash: still shown at 3.9 s and hidden at
		// 4.1 s.
		Assert.Equal(0, car.audio.volume);
		session.Run("wait 3.9");
		Assert.True(Session.Find("GUI/Game GUI").active);
		session.Run("wait 0.2");
		Assert.False(Session.Find("GUI/Game GUI").active);

		WindowGameOver gameOver = Session.Find<WindowGameOver>("GUI/Window Game Over");
		Assert.True(gameOver.gameObject.active);
		int distance = (int)System.Math.Round(car.distance);
		Assert.Equal(distance + " m", gameOver.labelDistance.text);
		// The average speed is distance over timer, rounded; for example 250 over 10 gives "25
		// km/h".
		Assert.Equal((int)System.Math.Round(car.distance / car.timer) + " km/h", gameOver.labelSpeed.text);
		Assert.Equal("Total: " + distance, gameOver.labelTotal.text);
		Assert.Equal("0", gameOver.labelKomar.text);
		// With health lost gradually, window2 is in front (z 0) and window1 behind. The last test
		// expects the reverse after a single 1000-point hit.
		Assert.Equal(0, gameOver.winCarDamage.window2.localPosition.z);
		Assert.Equal(-1, gameOver.winCarDamage.window1.localPosition.z);
		Assert.True(gameOver.winCarDamage.gameObject.active);
		session.Run("wait 4.1");
		Assert.False(gameOver.winCarDamage.gameObject.active);
		Assert.Contains("distance=\"" + distance + "\"", File.ReadAllText(session.DataFile));
		Assert.Same(Session.Find("Music/Music Menu"), SoundManager.curMusic);

		// This tap restarts play from the game-over window with full health.
		session.Run("tap 640 125", "wait 0.1");
		Assert.True(GameManager.play);
		Assert.False(gameOver.gameObject.active);
		Assert.True(Session.Find("GUI/Game GUI").active);
		Assert.Equal(100, car.health);
	}

	[Fact]
	public void TheBestScoreStaysWhenARunScoresLessAndTheKillingHitSetsTheWindow()
	{
		Session session = new Session();
		// The stored score of 38000 is above anything this run scores, so it must stay. The stored
		// distance of 100 is still replaced by this run's distance.
		File.WriteAllText(session.DataFile, "<data><cur_user name=\"Player\" sound=\"0.75\" music=\"0.5\" /><user name=\"Player\" score=\"38000\" distance=\"100\" /></data>");
		session.Drive();
		session.Run("wait 6");
		// 1000 damage with no position or blood transform ends the run in one hit.
		EventDispatcher.Damage_Event(1000, Vector3.zero, null);
		session.Run("wait 4.1");
		DataLoader loader = Session.Find<DataLoader>("Game");
		Assert.Equal(38000, loader.curUser.score);
		Assert.Equal((int)System.Math.Round(Session.Car.distance), loader.curUser.distance);
		WindowGameOver gameOver = Session.Find<WindowGameOver>("GUI/Window Game Over");
		Assert.Equal(0, gameOver.winCarDamage.window1.localPosition.z);
		Assert.Equal(-1, gameOver.winCarDamage.window2.localPosition.z);
		Assert.Contains("score=\"38000\"", File.ReadAllText(session.DataFile));
	}
}
