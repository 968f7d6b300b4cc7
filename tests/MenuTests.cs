/*
 * Checks the main-menu windows: the high-score table with its map flags, the Options sliders, and
 * name entry. It also checks how volumes and the name are saved and read back by a new Session on
 * the same folder. Windows are reached by tapping fixed screen points, and multi-line labels are
 * compared as whole strings joined with "\n".
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The scores are 43000, 38000 and 30000, but the file lists the users in the order Al, Bo,
	/// Player. The window is expected to show them by score, with Player second.
	/// </summary>
	const string SavedRun = "<data><cur_user name=\"Player\" sound=\"0.75\" music=\"0.5\" /><user name=\"Al\" score=\"43000\" distance=\"0\" />"
		+ "<user name=\"Bo\" score=\"30000\" distance=\"0\" /><user name=\"Player\" score=\"38000\" distance=\"6000\" /></data>";

	[Fact]
	public void HighScoreListsTheUsersAndPutsTheFlagsOnTheMap()
	{
		Session session = new Session();
		session.Run("wait 1", "tap 640 395", "wait 0.1");
		DataLoader loader = Session.Find<DataLoader>("Game");
		WindowHighScore window = Session.Find<WindowHighScore>("GUI/Window High Score");
		Assert.True(window.gameObject.active);
		Assert.False(Session.Find("GUI/Main Menu").active);
		// Five generated users fill the first rows and the last two rows are blank. The current
		// user appears only on row six of the separate current-user texts, so each row is filled
		// in exactly one of the two columns.
		Assert.Equal(string.Join("\n", loader.users[0].name, loader.users[1].name, loader.users[2].name, loader.users[3].name, loader.users[4].name, "", ""), window.usersText.text);
		Assert.Equal("\n\n\n\n\nPlayer\n", window.curUserText.text);
		Assert.Equal("\n\n\n\n\n0\n", window.curScoreText.text);
		// This tap leaves the window and logs MENU.
		Assert.Contains("MENU", session.Run("tap 640 95", "wait 0.1"));
		Assert.False(window.gameObject.active);
		Assert.True(Session.Find("GUI/Main Menu").active);

		session = new Session();
		File.WriteAllText(session.DataFile, SavedRun);
		session.Run("wait 1", "tap 640 395", "wait 0.1");
		window = Session.Find<WindowHighScore>("GUI/Window High Score");
		Assert.Equal("Al\n\nBo\n", window.usersText.text);
		Assert.Equal("\nPlayer\n\n", window.curUserText.text);
		Assert.Equal("\n38000\n\n", window.curScoreText.text);
		// With a stored distance of 6000, flagEnd sits on Path 2 while the run flag stays 50 left
		// of Path 1's first cube.
		Assert.Equal(Session.Find("GUI/Window High Score/Map/Path 2").transform.position.x, window.mapPath.flagEnd.position.x, 3);
		Assert.Equal(Session.Find("GUI/Window High Score/Map/Path 1/Cube 1").transform.position.x - 50, window.mapPath.flag.position.x, 3);
	}

	[Fact]
	public void AFlagSitsAtItsShareOfTheLevelThatHoldsIt()
	{
		new Session().Run("wait 1");
		MapPath map = Session.Find<MapPath>("GUI/Window High Score/Map");
		float path1 = Session.Find("GUI/Window High Score/Map/Path 1").transform.position.x;
		float path3 = Session.Find("GUI/Window High Score/Map/Path 3").transform.position.x;
		// CalcPosition places the flag from the car's distance at the time of the call. 1000 gives
		// path1 - 50, 4000 gives path1 + 100, and 11000 gives path3 + 50.
		Session.Car.distance = 1000;
		map.CalcPosition();
		Assert.Equal(path1 - 50, map.flag.position.x, 3);
		Session.Car.distance = 4000;
		map.CalcPosition();
		Assert.Equal(path1 + 100, map.flag.position.x, 3);
		Session.Car.distance = 11000;
		map.CalcPosition();
		Assert.Equal(path3 + 50, map.flag.position.x, 3);
	}

	[Fact]
	public void OptionsSetTheVolumesFromTheSlidersAndSaveThem()
	{
		Session session = new Session();
		session.Run("wait 1", "tap 640 315", "wait 0.1");
		WindowSound window = Session.Find<WindowSound>("GUI/Window Sound");
		Assert.True(window.gameObject.active);
		Assert.Equal("Sound 75%", window.soundText.text);
		Assert.Equal("Music 50%", window.musicText.text);
		// The slider button's x is 200 times the volume: 0.75 gives 150 and 0.5 gives 100.
		Assert.Equal(150, window.soundSlider.slider.sliderButton.localPosition.x, 3);
		Assert.Equal(100, window.musicSlider.slider.sliderButton.localPosition.x, 3);

		// The drags set sound to 0.25, so the button moves to x 50. Music becomes 0.8 and is
		// applied to the music that is playing.
		session.Run("hold 590 455 0.2", "hold 700 355 0.2");
		Assert.Equal(0.25f, SoundManager.soundVolume, 3);
		Assert.Equal(0.8f, SoundManager.musicVolume, 3);
		Assert.Equal(0.8f, SoundManager.curMusic.audio.volume, 3);
		Assert.Equal(50, window.soundSlider.slider.sliderButton.localPosition.x, 3);
		// The percentage labels only change after a further frame.
		session.Run("wait 0.1");
		Assert.Equal("Sound 25%", window.soundText.text);
		Assert.Equal("Music 80%", window.musicText.text);

		// Closing the Options window writes the volumes to the data file; a new Session on the
		// same folder reads them back.
		Assert.Contains("MENU", session.Run("tap 640 225", "wait 0.1"));
		Assert.False(window.gameObject.active);
		Assert.Contains("sound=\"0.25\" music=\"0.8\"", File.ReadAllText(session.DataFile));
		new Session(session.folder).Run("wait 0.1");
		Assert.Equal(0.25f, SoundManager.soundVolume, 3);
		Assert.Equal(0.8f, SoundManager.musicVolume, 3);
	}

	[Fact]
	public void ANameOfTenCharactersIsSavedAndFoundAgain()
	{
		Session session = new Session();
		session.Run("wait 1", "tap 640 235", "type Alexander1234", "wait 0.1");
		// The typed 13 characters are cut to the first 10.
		Assert.Equal("Alexander1", Session.Find<ButtonSet>("GUI/Main Menu/Name").text);
		Assert.Equal("Alexander1", Session.Find<DataLoader>("Game").curUser.name);
		// Opening and closing Options is the step that writes the file before it is reloaded.
		session.Run("tap 640 315", "wait 0.1", "tap 640 225", "wait 0.1");

		string screen = new Session(session.folder).Run("wait 0.2", "show");
		Assert.Equal("Alexander1", Session.Find<DataLoader>("Game").curUser.name);
		Assert.Contains("640 235 Alexander1", screen);
		session.Run("tap 640 235", "type Player", "wait 0.1");
		Assert.Equal("Alexander1", Session.Find<ButtonSet>("GUI/Main Menu/Name").text);
	}
}
