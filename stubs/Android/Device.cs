// Stand-in for the Android device's own classes that the share reaches through AndroidJavaObject:
// android.content.Intent (constants hold Android's values), android.net.Uri,
// android.app.Activity (startActivity prints the share sheet) and com.unity3d.player.UnityPlayer.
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
		internal string action, type;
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
		public void startActivity(Intent intent)
		{
			Console.WriteLine("share: " + intent.type + " subject=" + intent.extras.GetValueOrDefault(Intent.EXTRA_SUBJECT)
				+ " text=" + intent.extras.GetValueOrDefault(Intent.EXTRA_TEXT) + " stream=" + intent.extras.GetValueOrDefault(Intent.EXTRA_STREAM));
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
