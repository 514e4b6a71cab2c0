// Stand-in for the Android device's own classes that the share reaches through AndroidJavaObject:
// android.content.Intent (constants hold Android's values), android.net.Uri, java.io.File,
// android.app.Activity (startActivity prints the share sheet and, as Android 7 and later do, throws
// on a file:// stream), the app's androidx FileProvider and com.unity3d.player.UnityPlayer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace android.content
{
	public class Intent
	{
		public const string ACTION_SEND = "android.intent.action.SEND";
		public const string EXTRA_STREAM = "android.intent.extra.STREAM";
		public const string EXTRA_TEXT = "android.intent.extra.TEXT";
		public const string EXTRA_SUBJECT = "android.intent.extra.SUBJECT";
		public const int FLAG_GRANT_READ_URI_PERMISSION = 1;
		internal string action, type;
		internal int flags;
		internal readonly Dictionary<string, object> extras = new Dictionary<string, object>();

		public Intent setAction(string action)
		{
			this.action = action;
			return this;
		}

		public Intent setType(string type)
		{
			this.type = type;
			return this;
		}

		public Intent putExtra(string name, object value)
		{
			extras[name] = value;
			return this;
		}

		public Intent addFlags(int flags)
		{
			this.flags |= flags;
			return this;
		}
	}
}

namespace android.net
{
	public class Uri
	{
		readonly string text;

		Uri(string text)
		{
			this.text = text;
		}

		public static Uri parse(string text)
		{
			return new Uri(text);
		}

		public override string ToString()
		{
			return text;
		}
	}
}

namespace android.app
{
	using android.content;

	public class Activity
	{
		/// <summary>The app's package name on the stand-in device.</summary>
		public string getPackageName()
		{
			return "com.example.game";
		}

		public void startActivity(Intent intent)
		{
			object stream = intent.extras.GetValueOrDefault(Intent.EXTRA_STREAM);
			if (stream != null && stream.ToString().StartsWith("file://"))
			{
				throw new Exception("android.os.FileUriExposedException: " + stream + " exposed beyond app through ClipData.Item.getUri()");
			}
			Console.WriteLine("share: " + intent.type + " subject=" + intent.extras.GetValueOrDefault(Intent.EXTRA_SUBJECT)
				+ " text=" + intent.extras.GetValueOrDefault(Intent.EXTRA_TEXT) + " stream=" + stream
				+ ((intent.flags & Intent.FLAG_GRANT_READ_URI_PERMISSION) != 0 ? " (read granted)" : ""));
		}
	}
}

namespace java.io
{
	public class File
	{
		internal readonly string path;

		public File(string path)
		{
			this.path = path;
		}
	}
}

namespace androidx.core.content
{
	using android.net;

	/// <summary>
	/// The app's FileProvider as its manifest declares it: authority PACKAGE.fileprovider, sharing the
	/// app's files folder (Application.persistentDataPath) under "files".
	/// </summary>
	public class FileProvider
	{
		public static Uri getUriForFile(android.app.Activity context, string authority, java.io.File file)
		{
			if (authority != context.getPackageName() + ".fileprovider")
			{
				throw new Exception("java.lang.IllegalArgumentException: Couldn't find meta-data for provider with authority " + authority);
			}
			string relative = System.IO.Path.GetRelativePath(Application.persistentDataPath, file.path);
			if (relative.StartsWith("..") || System.IO.Path.IsPathRooted(relative))
			{
				throw new Exception("java.lang.IllegalArgumentException: Failed to find configured root that contains " + file.path);
			}
			return Uri.parse("content://" + authority + "/files/" + relative);
		}
	}
}

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static readonly android.app.Activity currentActivity = new android.app.Activity();

		public static void UnitySendMessage(string gameObject, string methodName, string message)
		{
			GameObject.Find(gameObject).SendMessage(methodName, message);
		}
	}
}
