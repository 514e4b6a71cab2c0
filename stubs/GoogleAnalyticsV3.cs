// Stand-in for the Google Analytics plugin: the analytics server can't be had, so each hit is
// printed. The object is kept across scenes; the scripts find it by the tag "google".
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void LogScreen(AppViewHitBuilder builder)
	{
		Console.WriteLine("analytics: screen " + builder.screenName);
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Console.WriteLine("analytics: event " + builder.category + "/" + builder.action);
	}
}

public class AppViewHitBuilder
{
	internal string screenName;

	public AppViewHitBuilder SetScreenName(string screenName)
	{
		this.screenName = screenName;
		return this;
	}
}

public class EventHitBuilder
{
	internal string category, action;

	public EventHitBuilder SetEventCategory(string category)
	{
		this.category = category;
		return this;
	}

	public EventHitBuilder SetEventAction(string action)
	{
		this.action = action;
		return this;
	}
}
