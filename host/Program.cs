// The start: Unity's part of the game. Registers a builder for each scene, loads MainMenuScene
// and turns typed commands into button clicks, taps and frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>A new launch of the app: nothing left of an earlier run, MainMenuScene loaded and started.</summary>
	public static void Start()
	{
		Runtime.Reset();
		SharedData.TilesArray.Clear();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenuScene");
		Runtime.Frame();
	}

	/// <summary>One typed command: click NAME, tap, wait SECONDS or show.</summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		switch (words[0])
		{
			case "click":
				Click(words[1]);
				Runtime.Frame();
				break;
			case "tap":
				Runtime.Tap();
				Runtime.Frame();
				break;
			case "wait":
				for (int frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60); frames > 0; frames--)
				{
					Runtime.Frame();
				}
				break;
			case "show":
				Show();
				break;
			case "":
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>A UI button bound to NAME: the public method NAME of the current scene's behaviour that has it.</summary>
	static void Click(string name)
	{
		GameObject target = Runtime.SceneObjects.FirstOrDefault(g => g.activeInHierarchy
			&& g.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null));
		if (target == null)
		{
			Console.WriteLine("no button " + name + " in " + Runtime.SceneName);
			return;
		}
		target.SendMessage(name);
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Runtime.SceneName);
		foreach (GameObject g in Runtime.SceneObjects.Where(g => g.activeInHierarchy))
		{
			Text text = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			SpriteRenderer spriteRenderer = g.GetComponent<SpriteRenderer>();
			if (text)
			{
				Console.WriteLine("text " + g.name + ": " + text.text);
			}
			if (image || spriteRenderer)
			{
				Sprite sprite = image ? image.sprite : spriteRenderer.sprite;
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sprite {0}: {1} at ({2:0.##}, {3:0.##})",
					g.name, sprite ? sprite.name : "none", g.transform.position.x, g.transform.position.y));
			}
		}
		foreach (var pref in PlayerPrefs.values)
		{
			Console.WriteLine("pref " + pref.Key + "=" + pref.Value);
		}
	}

	static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}
}
