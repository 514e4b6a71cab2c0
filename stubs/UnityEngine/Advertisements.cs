// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad service that is not
// rebuilt: once initialised a video is ready, and it plays a blank video to its end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool ready;

		public static bool isShowing
		{
			get { return false; }
		}

		public static void Initialize(string gameId)
		{
			ready = true;
		}

		public static bool IsReady()
		{
			return ready;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("ad: video shown");
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
