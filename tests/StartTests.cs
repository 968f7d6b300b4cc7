/*
 * Checks start-up and the data file. A first run writes data_1.xml with the current user's
 * settings and six users, opens the menu with its music, background and FPS label, and a later
 * Session on the same folder reads the file back. It also checks background scaling on a wider
 * screen, and that a file without users counts as a first run.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartUpMakesTheDataFileOpensTheMenuAndLoadsTheSavedFileNextTime()
	{
		Session session = new Session();
		string screen = session.Run("wait 4", "show");

		XmlDocument doc = new XmlDocument();
		doc.Load(session.DataFile);
		XmlElement cur = (XmlElement)doc.GetElementsByTagName("cur_user")[0];
		Assert.Equal("Player", cur.GetAttribute("name"));
		Assert.Equal("0.75", cur.GetAttribute("sound"));
		Assert.Equal("0.5", cur.GetAttribute("music"));
		XmlNodeList users = doc.GetElementsByTagName("user");
		Assert.Equal(6, users.Count);
		for (int i = 0; i < 5; i++)
		{
			int score = int.Parse(((XmlElement)users[i]).GetAttribute("score"));
			// The generated scores fall in bands of 5000: user 0 between 40000 and 45000, down to
			// user 4 between 20000 and 25000.
			Assert.InRange(score, 40000 - 5000 * i, 45000 - 5000 * i);
		}
		Assert.Equal("Player", ((XmlElement)users[5]).GetAttribute("name"));
		Assert.Equal("0", ((XmlElement)users[5]).GetAttribute("score"));

		Assert.Contains("MENU", screen);
		foreach (string text in new[] { " Play", " High score", " Options", " Player", " Start" })
		{
			// Carriage returns are stripped so the check holds with either line ending.
			Assert.Contains(text + "\n", screen.Replace("\r", ""));
		}
		Assert.Same(Session.Find("Music/Music Menu"), SoundManager.curMusic);
		Assert.True(SoundManager.curMusic.audio.isPlaying);
		Assert.Equal(0.5f, SoundManager.curMusic.audio.volume);
		Assert.InRange(Session.Find<Renderer>("GUI/Dinamic BG/Plane 3").material.mainTextureOffset.x, 2.3f, 2.5f);
		Assert.False(Session.Find("GUI/GLT").active);
		Assert.InRange(int.Parse(Session.Find<LabelSet>("GUI/FPS").text), 29, 31);

		// The file is changed by text so the next Session's sound value of 0.3 can only have come
		// from the file.
		File.WriteAllText(session.DataFile, File.ReadAllText(session.DataFile).Replace("sound=\"0.75\"", "sound=\"0.3\""));
		new Session(session.folder).Run("wait 0.1");
		DataLoader loader = Session.Find<DataLoader>("Game");
		Assert.False(loader.firstGame);
		Assert.Equal(0.3f, SoundManager.soundVolume);
		Assert.Equal(0.5f, SoundManager.musicVolume);
		Assert.Equal("Player", loader.curUser.name);
		Assert.Equal(((XmlElement)users[0]).GetAttribute("name"), loader.users[0].name);
	}

	[Fact]
	public void AWiderScreenScalesTheBackground()
	{
		new Session(null, 2000, 1000).Run("wait 0.1");
		// At 2000 by 1000 the aspect ratio is 2.0 against 1280 by 750's 1.707, a ratio of about
		// 1.172.
		Assert.InRange(Session.Find("GUI/Dinamic BG").transform.localScale.x, 1.17f, 1.18f);
	}

	[Fact]
	public void AFileWithoutUsersIsAFirstRunAndTheCurrentUserIsMatchedByName()
	{
		Session session = new Session();
		File.WriteAllText(session.DataFile, "<data />");
		session.Run("wait 0.1");
		Assert.True(Session.Find<DataLoader>("Game").firstGame);
		// An empty data element counts as a first game, and six users are written to it.
		Assert.Equal(6, new XmlDocument { InnerXml = File.ReadAllText(session.DataFile) }.GetElementsByTagName("user").Count);

		session = new Session();
		File.WriteAllText(session.DataFile, "<data><cur_user name=\"Bo\" sound=\"0.2\" music=\"0.4\" /><user name=\"Al\" score=\"9\" distance=\"1\" /><user name=\"Bo\" score=\"5\" distance=\"2\" /></data>");
		session.Run("wait 0.1");
		DataLoader loader = Session.Find<DataLoader>("Game");
		// The current user is matched to the listed user of the same name, and it is the same
		// object, not a copy.
		Assert.Same(loader.users[1], loader.curUser);
		Assert.Equal("Bo", Session.Find<ButtonSet>("GUI/Main Menu/Name").text);
	}
}
