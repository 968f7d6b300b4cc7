using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game run from the start as a player would: a fresh scene on a data folder, the start's
/// commands, and what Debug.Log and `show` printed.
/// </summary>
public class Session
{
	public readonly string folder;
	public readonly StringWriter output = new StringWriter();

	public Session(string folder = null, int width = 1280, int height = 750)
	{
		this.folder = folder ?? Directory.CreateTempSubdirectory("game").FullName;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut(output);
		UnityEngine.Random.seed = 1;
		Scene.Build(this.folder, width, height);
	}

	public string DataFile
	{
		get { return Path.Combine(folder, "data_1.xml"); }
	}

	// Runs the commands and returns what they printed.
	public string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
		{
			output.Write(Commands.Run(command));
		}
		return output.ToString();
	}

	// Play, then Close on the map: the car is on the road.
	public void Drive()
	{
		Run("wait 1", "tap 640 475", "wait 0.1", "tap 640 95");
	}

	// Taps the screen where the object is seen.
	public string Tap(Transform target)
	{
		Vector3 p = Camera.mainCamera.WorldToScreenPoint(target.position);
		return Run("tap " + p.x + " " + p.y);
	}

	// Runs frames until the condition holds, for at most the seconds given.
	public bool WaitFor(System.Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += Commands.Frame)
		{
			Engine.Frame(Commands.Frame);
		}
		return condition();
	}

	public static GameObject Find(string path)
	{
		foreach (GameObject go in Engine.Objects)
		{
			if (PathOf(go.transform) == path) return go;
		}
		return null;
	}

	// The active children of the object at the path.
	public static Transform[] Live(string path)
	{
		return Find(path).transform.Cast<Transform>().Where(t => t.gameObject.active).ToArray();
	}

	public static T Find<T>(string path) where T : Component
	{
		return Find(path).GetComponent<T>();
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	public static Car Car
	{
		get { return GameManager.car; }
	}
}
