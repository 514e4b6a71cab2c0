// Stand-in for the Chartboost ad SDK, an ad service that is not rebuilt: interstitials are
// cached and shown by printing so.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location)
		{
			Console.WriteLine("ad: interstitial cached (" + location + ")");
		}

		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("ad: interstitial shown (" + location + ")");
		}
	}
}
