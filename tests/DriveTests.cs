/*
 * Plays the game through a Session that takes text commands (wait, tap, key, hold, tilt), then
 * checks GUI objects, the car and the static GameManager and SoundManager state, found by scene
 * path. Each test builds its own Session, and all but the first call Drive first. Taps are points
 * on the 1280 by 750 Screen, so 1200 705 is the bottom-right corner, which opens the pause window.
 */
using UnityEngine;
using Xunit;

public class DriveTests
{
	[Fact]
	public void PlayStartsTheGameAndTheCarDrivesOff()
	{
		Session session = new Session();
		session.Run("wait 1", "tap 640 475", "wait 0.1");
		Assert.False(Session.Find("GUI/Dinamic BG").active);
		Assert.False(Session.Find("GUI/Main Menu").active);
		Assert.True(Session.Find("GUI/Game GUI").active);
		Assert.Same(Session.Find("Music/Music Game"), SoundManager.curMusic);
		Assert.True(GameManager.play && GameManager.pause);
		Assert.True(Session.Find("GUI/Window High Score").active);
		Assert.True(Session.Find("Level Switch/Level 1").active);
		Assert.Same(Session.Find<Level>("Level Switch/Level 1"), GameManager.curLevel);
		Car car = Session.Car;
		Assert.Equal((100f, 50f, 0f, 60f), (car.health, car.energy, car.speed, car.transform.localPosition.x));

		session.Run("tap 640 95", "wait 3");
		Assert.False(GameManager.pause);
		Assert.InRange(car.speed, 25, 40);
		float distance = car.distance;
		session.Run("wait 0.1");
		// Distance grows by speed times time: at 30 the 0.1 s step adds 3, compared after rounding
		// both to whole numbers.
		Assert.Equal(distance + car.speed * 0.1f, car.distance, 0);
		session.Run("wait 2");
		// Labels show whole numbers: a speed of 31.6 reads "32 km/h", and distance rounds to the
		// nearest 100, so 2460 reads "2500 m".
		Assert.Equal((int)System.Math.Round(car.speed) + " km/h", car.labelSpeed.text);
		Assert.Equal((int)System.Math.Round(car.distance / 100) * 100 + " m", car.labelDistance.text);
		Assert.InRange(car.barEnergy.barValue, 0.7f, 0.8f);
		// Pitch rises with speed: 30 gives 30 / 100 * 3 + 0.5 = 1.4.
		Assert.Equal(car.speed / 100 * 3 + 0.5f, car.audio.pitch, 2);
		Assert.NotEqual(0, Session.Find<Renderer>("Road").material.mainTextureOffset.x);
		int trees = 0;
		// Only active trees count; each lies 240 to 360 to either side of the centre, with z below
		// 2000.
		foreach (Transform tree in Session.Find("Level Switch/Level 1/Trees").transform)
		{
			if (!tree.gameObject.active) continue;
			trees++;
			Assert.InRange(Mathf.Abs(tree.localPosition.x), 240, 360);
			Assert.True(tree.localPosition.z < 2000);
		}
		Assert.True(trees > 5);
	}

	[Fact]
	public void KeysMouseAndTiltSteerAndTheRoadsEdgeSlowsTheCar()
	{
		Session session = new Session();
		session.Drive();
		session.Run("wait 5");
		Car car = Session.Car;
		session.Run("key LeftArrow 1");
		Assert.InRange(car.transform.localPosition.x, -40, 50);
		session.Run("key RightArrow 8");
		// Steering right stops at exactly x 120, where the speed cap has dropped to 10.
		Assert.Equal(120, car.transform.localPosition.x);
		Assert.Equal(10, car.curSpeedMax, 2);
		Assert.NotEqual(0, car.transform.localPosition.y);

		car.transform.localPosition = new Vector3(108, 0, 0);
		// A short step lets the car react to the placed position: at x 108 the cap is about 55,
		// and back at 0 it is the full 100.
		session.Run("wait 0.04");
		Assert.Equal(55, car.curSpeedMax, 0);
		car.transform.localPosition = new Vector3(0, 0, 0);
		session.Run("wait 0.04");
		Assert.Equal(100, car.curSpeedMax);

		// A hold left of the 640 centre steers left, and one right of it steers back; a tilt of
		// -0.1 moves the car right by more than 5 in a second.
		session.Run("hold 390 75 0.5");
		float left = car.transform.localPosition.x;
		Assert.True(left < -5);
		session.Run("hold 1140 75 0.2");
		Assert.True(car.transform.localPosition.x > left);
		float x = car.transform.localPosition.x;
		session.Run("tilt -0.1", "wait 1");
		Assert.True(car.transform.localPosition.x > x + 5);
	}

	[Fact]
	public void PauseStopsTheGameAndMutesItsSounds()
	{
		Session session = new Session();
		session.Drive();
		session.Run("wait 3", "tap 1200 705", "wait 0.1");
		Car car = Session.Car;
		Assert.True(GameManager.pause);
		Assert.True(Session.Find("GUI/Window Pause").active);
		// Pausing zeroes both volumes and freezes distance; resuming at 640 535 restores 0.75 and
		// 0.5.
		Assert.Equal(0, car.audio.volume);
		Assert.Equal(0, SoundManager.curMusic.audio.volume);
		float distance = car.distance;
		session.Run("wait 1");
		Assert.Equal(distance, car.distance);

		session.Run("tap 640 535", "wait 0.1");
		Assert.False(GameManager.pause);
		Assert.False(Session.Find("GUI/Window Pause").active);
		Assert.Equal(0.75f, car.audio.volume);
		Assert.Equal(0.5f, SoundManager.curMusic.audio.volume);
		Assert.True(car.distance > distance);
	}

	[Fact]
	public void ThePauseWindowRestartsOpensOptionsAndGoesBackToTheMenu()
	{
		Session session = new Session();
		session.Drive();
		// Restart at 640 455 puts distance, timer and score back to 0 on level 1.
		session.Run("wait 5", "tap 1200 705", "tap 640 455", "wait 0.1");
		Assert.Equal((0f, 0f), (Session.Car.distance, Session.Car.timer));
		Assert.Equal(0, Session.Find<Player>("Game/Car/Player").score);
		Assert.Same(Session.Find<Level>("Level Switch/Level 1"), GameManager.curLevel);
		Assert.True(Session.Find("GUI/Window High Score").active);
		Assert.Equal(SoundManager.soundVolume, Session.Car.audio.volume);

		session.Run("tap 640 95", "wait 1", "tap 1200 705", "tap 640 375", "wait 0.1");
		Assert.True(Session.Find("GUI/Window Sound").active);
		session.Run("tap 640 225", "wait 0.1");
		Assert.False(GameManager.pause);
		Assert.False(Session.Find("GUI/Main Menu").active);

		// Tap 640 215 leaves for the main menu, and the menu music takes over.
		session.Run("tap 1200 705", "tap 640 215", "wait 0.1");
		Assert.False(GameManager.play);
		Assert.False(Session.Find("GUI/Game GUI").active);
		Assert.True(Session.Find("GUI/Main Menu").active);
		Assert.True(Session.Find("GUI/Dinamic BG").active);
		Assert.Same(Session.Find("Music/Music Menu"), SoundManager.curMusic);
	}

	[Fact]
	public void HelpWalksItsPagesAndClosesPastTheLast()
	{
		Session session = new Session();
		session.Drive();
		session.Run("wait 1", "tap 1200 705", "tap 640 295", "wait 0.1");
		GameObject prev = Session.Find("GUI/Window Help/Prev");
		Assert.True(Session.Find("GUI/Window Help/Page 1").active);
		Assert.False(prev.active);
		session.Run("tap 440 175", "wait 0.1");
		Assert.True(Session.Find("GUI/Window Help/Page 1").active);
		session.Run("tap 840 175", "wait 0.1");
		Assert.True(Session.Find("GUI/Window Help/Page 2").active);
		Assert.False(Session.Find("GUI/Window Help/Page 1").active);
		Assert.True(prev.active);
		session.Run("tap 440 175", "wait 0.1");
		Assert.True(Session.Find("GUI/Window Help/Page 1").active);
		// Forward taps past the last page close help and unpause the game.
		session.Run("tap 840 175", "tap 840 175", "tap 840 175", "wait 0.1");
		Assert.False(Session.Find("GUI/Window Help").active);
		Assert.False(GameManager.pause);
		Assert.Equal(SoundManager.soundVolume, Session.Car.audio.volume);
	}
}
