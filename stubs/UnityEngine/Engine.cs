// Stand-in for the rest of UnityEngine that the game's scripts call: Time, Input, PlayerPrefs,
// Application, Screen, Debug, audio (prints what it plays), sprites, Animator, Camera and Texture2D
// (a real PNG of the blank screen). Art and sound are named blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale = 1;

		/// <summary>One frame of game time: 1/60 s, scaled.</summary>
		public static float deltaTime
		{
			get { return timeScale / 60f; }
		}
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount
		{
			get { return Runtime.touchFrame == Runtime.frameCount ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			return new Touch { phase = TouchPhase.Began };
		}
	}

	/// <summary>In memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>(StringComparer.Ordinal);

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public enum RuntimePlatform
	{
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>The stand-in device is Android.</summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-data")).FullName; }
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("url: " + url);
		}
	}

	public static class Screen
	{
		public const int width = 720, height = 1280;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("log: " + message);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public void PlayOneShot(AudioClip sound)
		{
			Console.WriteLine("sound: " + sound.name + " (volume " + volume.ToString(CultureInfo.InvariantCulture) + ")");
		}

		public void Play()
		{
			PlayOneShot(clip);
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public int sortingOrder;
		public Color color = Color.white;
	}

	public class Animator : Component
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}
	}

	public class Camera : Component
	{
		/// <summary>The camera of the first active object tagged MainCamera.</summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}
	}

	public enum TextureFormat
	{
		RGB24
	}

	public class Texture2D : Object
	{
		readonly int width, height;
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>The screen is blank: black pixels.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Array.Clear(pixels);
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}
}
