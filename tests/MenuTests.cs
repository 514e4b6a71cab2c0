/*
 * Each test launches the app afresh with Play.Start, drives the menus with named clicks, waits and
 * shows, and asserts on substrings of the printed log: prefs written, texts and sprites shown,
 * sounds, scene names, ads, store requests and opened URLs. Play.Then continues the same launch
 * and returns only what was printed since the previous call, so a later assertion sees only the
 * effects of its own commands. Stored values are seeded by writing PlayerPrefs directly between
 * calls.
 */
using System.Linq;
using System.Text.RegularExpressions;
using com.welverio.socialplugin;
using UnityEngine;
using Xunit;

/// <summary>The main menu, the character shop, the coin shop and the rewarded video.</summary>
public class MenuTests
{
	/// <summary>
	/// Scene names in printed order; \w+ stops at the first character that is not a letter, digit
	/// or underscore, so "scene: CoinShop" gives CoinShop.
	/// </summary>
	static string[] Scenes(string printed)
	{
		return Regex.Matches(printed, "scene: (\\w+)").Select(m => m.Groups[1].Value).ToArray();
	}

	[Fact]
	public void FirstRunSetsDefaultsStartsMusicAndSetsUpAds()
	{
		// A fresh launch starts with no prefs, so each expected pref line is a default written on
		// this run.
		string printed = Play.Start("wait 0.2", "show");
		foreach (string pref in new[] { "CoinsCount=0", "FirstTime=1", "Locked_1=1", "SelectedCharacter=1" })
		{
			Assert.Contains("pref " + pref, printed);
		}
		Assert.Contains("text BestScore: BEST SCORE  : 0", printed);
		Assert.Contains("text CoinText: 0", printed);
		Assert.Contains("sound: Music (volume 0.15)", printed);
		Assert.Contains("ad: interstitial cached (Default)", printed);
		Assert.Contains("analytics: screen Main Menu Scene", printed);
		Assert.True(UnityEngine.Advertisements.Advertisement.IsReady());
	}

	[Fact]
	public void LaterVisitShowsStoredValuesAndStaysQuietWhenMuted()
	{
		Play.Start();
		PlayerPrefs.SetInt("HighScore", 7);
		PlayerPrefs.SetInt("CoinsCount", 3);
		PlayerPrefs.SetInt("MuteOn", 1);
		// The prefs are set after the menu has already loaded, so the trip to the coin shop and
		// back is what builds the menu again to read them.
		string printed = Play.Then("click CoinClicked", "wait 0.1", "click BackClicked", "wait 0.4", "show");
		Assert.Contains("text BestScore: BEST SCORE  : 7", printed);
		Assert.Contains("text CoinText: 3", printed);
		Assert.Contains("sprite SoundButton: SoundOff", printed);
		Assert.DoesNotContain("sound: Music", printed);
		Assert.Equal(0f, AudioManager.Instance.BGM.volume);
	}

	[Fact]
	public void SoundButtonFlipsMuteOnAndTheVolumes()
	{
		string off = Play.Start("wait 0.2", "click SoundClicked", "show");
		Assert.Contains("pref MuteOn=1", off);
		Assert.Contains("sprite SoundButton: SoundOff", off);
		Assert.Equal(0f, AudioManager.Instance.BGM.volume);
		Assert.Equal(0f, AudioManager.Instance.MyAudioSource.volume);
		// A second click on the same button must flip MuteOn back to 0 and bring the music back at
		// 0.15.
		string on = Play.Then("click SoundClicked", "show");
		Assert.Contains("pref MuteOn=0", on);
		Assert.Contains("sprite SoundButton: SoundOn", on);
		Assert.Contains("sound: Music (volume 0.15)", on);
		Assert.Equal(1f, AudioManager.Instance.MyAudioSource.volume);
	}

	[Fact]
	public void ButtonsLeadToTheShopsAndBackAndOpenTheirUrls()
	{
		string printed = Play.Start("click StoreClicked", "wait 0.2", "show", "click BackClicked", "wait 0.2", "show",
			"click CoinClicked", "wait 0.1", "show", "click BackClicked", "wait 0.2", "show", "click MoreGamesClicked", "click FBLikeClicked");
		Assert.Equal(new[] { "CharacterShop", "MainMenuScene", "CoinShop", "MainMenuScene" }, Scenes(printed));
		// Only one set-up line is allowed, though the run returns to the main menu twice after the
		// launch.
		Assert.Single(Regex.Matches(printed, "games: set up"));
		Assert.Contains("url: https://play.google.com/store/apps/dev?id=0000000000000000000", printed);
		Assert.Contains("url: http://www.facebook.com/welverio", printed);
	}

	[Fact]
	public void CharacterShopBuysWithEnoughCoinsAndSelectsOwnedOnes()
	{
		string shown = Play.Start("click StoreClicked", "wait 0.2", "show");
		Assert.Contains("sprite Character1: ChickenSelected", shown);
		Assert.Contains("text ChickenPrice: OWNED", shown);
		Assert.Contains("sprite Character2: DogLocked", shown);
		Assert.Contains("text DogPrice: 100", shown);
		// Coins are seeded only after the shop has shown, so the purchase reads the pref at click
		// time: 150 less the dog's price of 100 leaves 50.
		PlayerPrefs.SetInt("CoinsCount", 150);
		string bought = Play.Then("click Character2Clicked", "show");
		Assert.Contains("pref CoinsCount=50", bought);
		Assert.Contains("pref Locked_2=1", bought);
		Assert.Contains("pref SelectedCharacter=2", bought);
		Assert.Contains("text CoinText: 50", bought);
		Assert.Contains("sprite Character2: DogSelected", bought);
		Assert.Contains("text DogPrice: OWNED", bought);
		Assert.Contains("sprite Character1: ChickenOwned", bought);
		Assert.Contains("sound: DogSound", bought);
		Assert.Contains("games: achievement achievement_UnlockDog unlocked", bought);
		string selected = Play.Then("click Character1Clicked", "show");
		Assert.Contains("pref SelectedCharacter=1", selected);
		// Choosing an already owned character must cost nothing, so CoinsCount stays 50.
		Assert.Contains("pref CoinsCount=50", selected);
		Assert.Contains("sound: ChickenSound", selected);
	}

	[Fact]
	public void CharacterShopSendsToTheCoinShopWhenCoinsAreShort()
	{
		// A fresh launch has 0 coins, too few for character 3, so the click must lead to the coin
		// shop without writing Locked_3 or changing the selection.
		string printed = Play.Start("click StoreClicked", "wait 0.2", "click Character3Clicked", "wait 0.2", "show");
		Assert.Equal(new[] { "CoinShop" }, Scenes(printed));
		Assert.DoesNotContain("Locked_3", printed);
		Assert.Contains("pref SelectedCharacter=1", printed);
	}

	[Fact]
	public void CoinPacksAddCoinsOnlyWhenPaid()
	{
		// Play.Start sets AnswerPaid to false, so this purchase is requested but never paid and
		// the count stays 0.
		string unpaid = Play.Start("click CoinClicked", "click Coin1Clicked", "show");
		Assert.Contains("store: buy " + Play.Sku("CoinPack1"), unpaid);
		Assert.Contains("text CoinText: 0", unpaid);
		Assert.Contains("pref CoinsCount=0", unpaid);
		SocialPlugin.AnswerPaid = true;
		// Running totals after packs 1 to 4 are bought in turn; their differences give packs of
		// 100, 500, 1000 and 2000 coins.
		int[] totals = { 100, 600, 1600, 3600 };
		for (int pack = 1; pack <= 4; pack++)
		{
			string paid = Play.Then("click Coin" + pack + "Clicked", "show");
			Assert.Contains("text CoinText: " + totals[pack - 1], paid);
			Assert.Contains("pref CoinsCount=" + totals[pack - 1], paid);
		}
	}

	[Fact]
	public void RewardedVideoGivesTenCoins()
	{
		string printed = Play.Start("click VideoClicked", "show");
		Assert.Contains("ad: video shown", printed);
		Assert.Contains("text CoinText: 10", printed);
		Assert.Contains("pref CoinsCount=10", printed);
	}
}
