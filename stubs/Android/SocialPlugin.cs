// Stand-in for the game's Java plugin on the device (Play Games, Play billing, notifications,
// toasts, URLs), reached through AndroidJavaObject. Play Games records what is submitted and
// prints it; the billing service answers every purchase unpaid, unless a test's own call has set
// AnswerPaid.
using System;
using System.Collections.Generic;
using com.unity3d.player;

namespace com.welverio.socialplugin
{
	public class SocialPlugin
	{
		internal static bool AnswerPaid;
		readonly Dictionary<string, int> bestScores = new Dictionary<string, int>();
		readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
		readonly HashSet<string> unlocked = new HashSet<string>();
		readonly Dictionary<string, string> storeItems = new Dictionary<string, string>();

		public void InitPlayGameServices(string autologin)
		{
			Console.WriteLine("games: set up (auto sign-in " + autologin + ")");
		}

		public void SignInToPlayGameServices()
		{
			Console.WriteLine("games: sign-in");
		}

		public void SignOutFromPlayGameServices()
		{
			Console.WriteLine("games: sign-out");
		}

		public void SubmitScore(string leaderboardID, string score)
		{
			int value = int.Parse(score);
			bestScores[leaderboardID] = Math.Max(value, bestScores.GetValueOrDefault(leaderboardID));
			Console.WriteLine("games: score " + value + " to " + leaderboardID);
		}

		public void IncrementAchievement(string achievementID, string steps)
		{
			achievementSteps[achievementID] = achievementSteps.GetValueOrDefault(achievementID) + int.Parse(steps);
			Console.WriteLine("games: achievement " + achievementID + " +" + steps);
		}

		public void UnlockAchievement(string achievementID)
		{
			unlocked.Add(achievementID);
			Console.WriteLine("games: achievement " + achievementID + " unlocked");
		}

		public void ShowAchievements()
		{
			List<string> shown = new List<string>();
			foreach (KeyValuePair<string, int> a in achievementSteps)
			{
				shown.Add(a.Key + " " + a.Value + (unlocked.Contains(a.Key) ? " unlocked" : ""));
			}
			Console.WriteLine("games: achievements: " + string.Join(", ", shown));
		}

		public void ShowLeaderboards(string leaderboardID)
		{
			Console.WriteLine("games: leaderboard " + leaderboardID + ": best " + bestScores.GetValueOrDefault(leaderboardID));
		}

		public void InitializeGooglePlayInappBilling(string publicKey)
		{
			Console.WriteLine("store: billing set up");
		}

		public void setStoreItem(string itemID, string isConsumable)
		{
			storeItems[itemID] = isConsumable;
		}

		public void BuyItemFromStore(string itemID, string payload)
		{
			Console.WriteLine("store: buy " + itemID + (storeItems.ContainsKey(itemID) ? "" : " (unknown item)"));
			UnityPlayer.UnitySendMessage("IxreLix", "OnIabPurchaseFinished", itemID + (AnswerPaid ? "|1" : "|0"));
		}

		public void ScheduleNotification(string title, string message, string seconds, string messageID, string smallIcon, string vibration, string showIfForeground, string iconBase64)
		{
			Console.WriteLine("notification: " + title + ": " + message + " in " + seconds + " s (id " + messageID + ", icon " + smallIcon
				+ " " + Convert.FromBase64String(iconBase64).Length + " bytes, vibration " + vibration + ", in foreground " + showIfForeground + ")");
		}

		public void OpenUrl(string url)
		{
			Console.WriteLine("url: " + url);
		}

		public void ShowToast(string message)
		{
			Console.WriteLine("toast: " + message);
		}
	}
}
