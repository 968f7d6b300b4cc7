using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project play -- [DATA_FOLDER [WIDTH HEIGHT]]`, then one command a line on
/// standard input until its end.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string folder = args.Length > 0 ? args[0] : ".";
		int width = args.Length > 2 ? int.Parse(args[1]) : 1280;
		int height = args.Length > 2 ? int.Parse(args[2]) : 750;
		Directory.CreateDirectory(folder);
		Scene.Build(folder, width, height);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(Commands.Run(line));
		}
	}
}

/// <summary>
/// The start's commands; each frame is 1/30 s. Only `show` returns text.
/// </summary>
public static class Commands
{
	public const float Frame = 1f / 30;

	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string[] args = words.Length > 1 ? words[1].Split(' ') : new string[0];
		switch (words[0])
		{
			case "wait":
				Wait(Number(args[0]));
				break;
			case "tap":
				Hold(Number(args[0]), Number(args[1]), 0);
				break;
			case "hold":
				Hold(Number(args[0]), Number(args[1]), Number(args[2]));
				break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), args[0]);
				Input.SetKey(key, true);
				Wait(Number(args[1]));
				Input.SetKey(key, false);
				break;
			case "tilt":
				Input.acceleration = new Vector3(0, Number(args[0]), 0);
				break;
			case "type":
				TouchScreenKeyboard.Type(words.Length > 1 ? words[1] : string.Empty);
				break;
			case "show":
				return Show();
		}
		return string.Empty;
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static void Wait(float seconds)
	{
		int frames = (int)Math.Round(seconds / Frame);
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame(Frame);
		}
	}

	// The button goes down at x,y for one frame (or the seconds given), and is up the next frame.
	static void Hold(float x, float y, float seconds)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(true);
		Engine.Frame(Frame);
		Wait(seconds);
		Input.SetMouseButton(false);
		Engine.Frame(Frame);
	}

	/// <summary>
	/// For each camera, each active object on a layer it draws, inside the screen, with an enabled
	/// renderer (its text, else its path, material and scale along x) or an enabled collider (its path).
	/// </summary>
	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		HashSet<string> seen = new HashSet<string>();
		foreach (GameObject cameraObject in Engine.Objects)
		{
			Camera camera = cameraObject.GetComponent<Camera>();
			if (camera == null || !cameraObject.active) continue;
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.active || (camera.cullingMask & (1 << go.layer)) == 0) continue;
				Renderer renderer = go.GetComponent<Renderer>();
				Collider collider = go.GetComponent<Collider>();
				TextMesh textMesh = go.GetComponent<TextMesh>();
				string text;
				if (renderer != null && renderer.enabled && textMesh != null) text = textMesh.text.Replace("\n", "\\n");
				else if (renderer != null && renderer.enabled) text = Path(go.transform) + Art(renderer);
				else if (collider != null && collider.enabled) text = Path(go.transform);
				else continue;
				Vector3 p = camera.WorldToScreenPoint(go.transform.position);
				if (text.Length == 0 || p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
				string shown = Math.Round(p.x) + " " + Math.Round(p.y) + " " + text;
				if (seen.Add(shown)) screen.AppendLine(shown);
			}
		}
		return screen.ToString();
	}

	// A drawn object's material and, where it isn't 1, its scale along x.
	static string Art(Renderer renderer)
	{
		string art = renderer.sharedMaterial != null ? " " + renderer.sharedMaterial.name : string.Empty;
		double scale = Math.Round(renderer.transform.lossyScale.x, 2);
		return scale != 1 ? art + " x" + scale : art;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
