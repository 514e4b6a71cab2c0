/*
 * Each test drives the game through Play's scripted commands or direct IxreLix calls, then checks
 * the text Play returns. Play.Start opens a session and Play.Then continues it, so a later step
 * still sees earlier state such as a finished round or a purchase flag.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using com.unity3d.player;
using com.welverio.socialplugin;
using UnityEngine;
using Xunit;

/// <summary>Purchases, remove ads, leaderboards, achievements, sharing and IxreLix's other calls on the stand-in device.</summary>
public class ServiceTests
{
	/// <summary>The round under way scores 2 with a double jump and is played to the game-over screen.</summary>
	static void ScoredRound()
	{
		RoundTests.WaitForGap();
		Play.Then("click ForceTap");
		RoundTests.WaitForGameOver();
	}

	[Fact]
	public void RemoveAdsAsksTheStoreAndRemovesAdsOnlyWhenPaid()
	{
		// AnswerPaid is still unset here, so the store request is printed but no ShowAds pref is
		// written.
		string unpaid = Play.Start("click RemoveAdsClicked", "show");
		Assert.Contains("store: buy " + Play.Sku("RemoveAds"), unpaid);
		Assert.DoesNotContain("ShowAds", unpaid);
		// The flag is set only after the first click, so only the second purchase is answered as
		// paid.
		SocialPlugin.AnswerPaid = true;
		Assert.Contains("pref ShowAds=1", Play.Then("click RemoveAdsClicked", "show"));
	}

	[Fact]
	public void RestoredRemoveAdsItemRemovesAds()
	{
		Play.Start("click RestoreClicked");
		// The inventory answer is the SKU joined to a flag by "|". The next test uses the same
		// shape.
		UnityPlayer.UnitySendMessage("IxreLix", "onQueryInventoryFinished", Play.Sku("RemoveAds") + "|0");
		Assert.Contains("pref ShowAds=1", Play.Then("show"));
	}

	[Fact]
	public void PaidNonConsumablesAreOwnedSoInventoryDoesNotReportThemAgain()
	{
		Play.Start();
		List<string> restored = new List<string>();
		// The handler is attached to a static event and is removed before the assert, so later
		// tests don't add to this list.
		IxreLix.RestorePurchasesRequestFinishedAction heard = skus => restored.AddRange(skus);
		IxreLix.OnRestorePurchasesRequestFinishedEvent += heard;
		SocialPlugin.AnswerPaid = true;
		IxreLix.getInstance.BuyItemWithID(Play.Sku("RemoveAds"));
		IxreLix.getInstance.BuyItemWithID(Play.Sku("CoinPack1"));
		IxreLix.getInstance.onQueryInventoryFinished(Play.Sku("RemoveAds") + "|0");
		IxreLix.getInstance.onQueryInventoryFinished(Play.Sku("CoinPack1") + "|1");
		IxreLix.OnRestorePurchasesRequestFinishedEvent -= heard;
		// Both items were bought as paid and both come back from inventory, yet only CoinPack1 is
		// reported, because the paid RemoveAds counts as owned.
		Assert.Equal(new[] { Play.Sku("CoinPack1") }, restored);
	}

	[Fact]
	public void LeaderboardAndAchievementsShowWhatTheGameReported()
	{
		RoundTests.StartRound();
		// A count of 4 plus the scored round makes five games, which the unlocked five-games
		// achievement below depends on.
		PlayerPrefs.SetInt("GameCount", 4);
		ScoredRound();
		string shown = Play.Then("click MenuClicked", "wait 0.2", "click LeaderBoardClicked", "click AcheivementsClicked");
		Assert.Contains("games: leaderboard best_score: best 2", shown);
		Assert.Contains("games: achievements: achievement_Play5games 100 unlocked", shown);
	}

	[Fact]
	public void ShareSendsAScreenshotAndTheRoundsScore()
	{
		RoundTests.StartRound();
		ScoredRound();
		string shared = Play.Then("click ShareClicked");
		// The backreference makes the share text repeat the subject's title. The file name is
		// taken from the content URI and checked on disk below.
		Match share = Regex.Match(shared, "share: image/jpeg subject=(?<title>[^\n]+) text=Hey! I just scored 2 points in \\k<title>\\.[^\n]*\n[^\n]*\n.* stream=content://[^/]+\\.fileprovider/files/(?<file>[^/]*\\.png) \\(read granted\\)");
		Assert.True(share.Success, shared);
		string file = Path.Combine(Application.persistentDataPath, share.Groups["file"].Value);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file)[..4]);
	}

	[Fact]
	public void OtherPublicCallsReachTheDeviceWithTheirValues()
	{
		Play.Start();
		IxreLix lix = IxreLix.getInstance;
		lix.OpenUrl("https://example.org/");
		lix.ShowToast("Hello");
		lix.ScheduleNotification("Come back", "Hop on", 3600, 7, "icon", true, false, new Texture2D(2, 2, TextureFormat.RGB24, false));
		lix.AuthenticateLocalPlayer();
		lix.DisconnectPlayGameServices();
		lix.BuyItemWithName("CoinPack2");
		lix.BuyItemWithName("NoSuchItem");
		// A value of 50 only reports progress, while 100 also prints an unlock line.
		lix.SubmitAchievement(50, "half", true);
		lix.SubmitAchievement(100, "full", true);
		string printed = Play.Then();
		Assert.Contains("url: https://example.org/", printed);
		Assert.Contains("toast: Hello", printed);
		// The icon's byte count must be non-zero, and the true and false flags print as 1 and 0.
		Assert.Matches("notification: Come back: Hop on in 3600 s \\(id 7, icon icon [1-9][0-9]* bytes, vibration 1, in foreground 0\\)", printed);
		Assert.Contains("games: sign-in\ngames: sign-out", printed);
		Assert.Single(Regex.Matches(printed, "store: buy"));
		Assert.Contains("store: buy " + Play.Sku("CoinPack2"), printed);
		Assert.Contains("games: achievement half +50", printed);
		Assert.DoesNotContain("half unlocked", printed);
		Assert.Contains("games: achievement full +100\ngames: achievement full unlocked", printed);
	}
}
