/*
 * Loads and saves player records and sound settings as XML in the persistent data folder. LoadData
 * must run before SaveData, since it sets the file path and curUser. On a first run it seeds five
 * generated rivals plus the local player and saves at once. SaveData rewrites the whole file from
 * users and is also triggered through EventDispatcher.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using System.Globalization;

public class DataLoader : MonoBehaviour 
{
	public bool firstGame;
	public User curUser;
	/// <summary>
	/// Fixed table of 100 slots, filled from index 0; null slots are skipped on save.
	/// </summary>
	public User[] users = new User[100];
	string[] names = {"James", "Mary", "John", "Patricia", "Robert", "Linda", "Michael", "Barbara", "William", "Elizabeth", "David", "Jennifer",
					  "Richard", "Maria", "Charles", "Susan", "Joseph", "Margaret", "Thomas", "Dorothy", "Lisa", "Daniel", "Nancy", "Paul", "Mark", "Betty",
					  "Donald", "Helen", "George", "Sandra", "Kenneth", "Donna", "Steven"};
	string fileName = string.Empty;
    void Start () 
	{
		EventDispatcher.SaveData_AddEvent			+= SaveData;
		EventDispatcher.PlayerNameChanged_AddEvent	+= PlayerNameChanged;
	}
	public void LoadData()
	{
		string dataFile = "data_1.xml";
		fileName = Application.persistentDataPath + "/" + dataFile;
        // A missing file is first created with an empty data root, so the read below always finds
        // one.
        if (!File.Exists(fileName))
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode data = xmlDocument.CreateElement("data");
            xmlDocument.AppendChild(data);
            xmlDocument.Save(fileName);
        };
        StreamReader streamReader = File.OpenText(fileName);
        string inputString = streamReader.ReadToEnd();
        streamReader.Close();
        XmlDocument doc = new XmlDocument();
        // With no resolver, the document does not fetch external resources while parsing.
        doc.XmlResolver = null;
        doc.LoadXml(inputString);
        XmlNodeList userNodes = doc.GetElementsByTagName("user");
		if(userNodes.Count == 0)
		{
			firstGame = true;
			// Rival scores fall in descending bands of 5000, so the player at index 5 starts last.
			users[0] = new User(GetName(), UnityEngine.Random.Range(40000, 45000));
			users[1] = new User(GetName(), UnityEngine.Random.Range(35000, 40000));
			users[2] = new User(GetName(), UnityEngine.Random.Range(30000, 35000));
			users[3] = new User(GetName(), UnityEngine.Random.Range(25000, 30000));
			users[4] = new User(GetName(), UnityEngine.Random.Range(20000, 25000));
			users[5] = new User("Player", 0);
			users[5].real = true;
			curUser = users[5];
			SoundManager.SetSoundVolume(0.75f);
			SoundManager.SetMusicVolume(0.5f);
			SaveData();
		}
		else
		{
			firstGame = false;
	        XmlNodeList curUserNode = doc.GetElementsByTagName("cur_user");
			// cur_user is read only when user elements exist; its name selects curUser, and if
			// several users share that name the last one wins.
			string curUserName = curUserNode[0].Attributes["name"].Value;
			SoundManager.SetSoundVolume(float.Parse(curUserNode[0].Attributes["sound"].Value, CultureInfo.InvariantCulture));
			SoundManager.SetMusicVolume(float.Parse(curUserNode[0].Attributes["music"].Value, CultureInfo.InvariantCulture));
			int i = 0;
	        foreach (XmlNode userNode in userNodes)
	        {
				User user 	= new User(userNode.Attributes["name"].Value, System.Convert.ToInt32(userNode.Attributes["score"].Value));
				user.distance = System.Convert.ToInt32(userNode.Attributes["distance"].Value);
				users[i] = user;
				
				if(user.name == curUserName)
				{
					curUser = user;
				}
				i++;
			}
		}
		// Announces the loaded name; this class's own PlayerNameChanged handler then writes the
		// same name back to curUser.
		EventDispatcher.PlayerNameChanged_Event(curUser.name);
	}
	string GetName()
	{
		string result = string.Empty;
		// Picks random names and blanks each one taken, so rivals never share a name; blank
		// entries are redrawn.
		while(result == string.Empty)
		{
			int i = UnityEngine.Random.Range(0, names.Length);
			result = names[i];
			if(result != string.Empty)
				names[i] = string.Empty;
		}
		return result;
	}
    public void SaveData()
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode data = xmlDoc.CreateElement("data");
        xmlDoc.AppendChild(data);
		XmlElement elm;
		XmlAttribute attr;
		elm = xmlDoc.CreateElement("cur_user");
		attr = xmlDoc.CreateAttribute("name");
		attr.Value = curUser.name;
		elm.SetAttributeNode(attr);
		attr = xmlDoc.CreateAttribute("sound");
		// Volumes are written and read back in the invariant culture, whatever the device's
		// culture.
		attr.Value = SoundManager.soundVolume.ToString(CultureInfo.InvariantCulture);
		elm.SetAttributeNode(attr);
		attr = xmlDoc.CreateAttribute("music");
		attr.Value = SoundManager.musicVolume.ToString(CultureInfo.InvariantCulture);
		elm.SetAttributeNode(attr);
		data.AppendChild(elm);
		// Each non-null user is written in array order, which WindowHighScore sorts in place.
		foreach(User user in users)
		{
			if(user == null)
				continue;
			elm = xmlDoc.CreateElement("user");
			attr = xmlDoc.CreateAttribute("name");
			attr.Value = user.name;	
			elm.SetAttributeNode(attr);
			attr = xmlDoc.CreateAttribute("score");
			attr.Value = user.score.ToString();
			elm.SetAttributeNode(attr);
			attr = xmlDoc.CreateAttribute("distance");
			attr.Value = user.distance.ToString();
			elm.SetAttributeNode(attr);
			data.AppendChild(elm);			
		}
        xmlDoc.Save(fileName);
	}
	void PlayerNameChanged(string name)
	{
		// Only renames the in-memory record; the file changes on the next SaveData.
		curUser.name = name;
	}
}
