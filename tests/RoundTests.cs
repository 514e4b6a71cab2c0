/*
 * Tests play rounds through Play's commands and check both the printed log and live objects found
 * by name. The helpers poll one 0.02 s wait at a time, up to a frame cap, until the player reaches
 * a state: a tile number, the private canJump flag read by reflection, or the game-over scene.
 * Path checks compare the placed Tile_n objects with SharedData.TilesArray, where 1 marks a tile
 * and 0 a gap. Other tests seed prefs or move objects by hand to reach their cases quickly.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>A round of play, from the menu's Play button to the game-over screen and back.</summary>
public class RoundTests
{
	static PlayerManager Player
	{
		// Looked up on each use because a scene load replaces the player object.
		get { return Object.FindObjectOfType<PlayerManager>(); }
	}

	static GameObject Named(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>From a new launch: Play, the tap that hides the tutorial, and the 2 s until hopping starts.</summary>
	internal static void StartRound()
	{
		Play.Start("click PlayClicked", "wait 0.2", "tap", "wait 2.05");
		Assert.True(Player.isGameActive);
	}

	/// <summary>Frame by frame until the character, hopping toward a gap, can jump it.</summary>
	internal static void WaitForGap()
	{
		FieldInfo canJump = typeof(PlayerManager).GetField("canJump", BindingFlags.NonPublic | BindingFlags.Instance);
		// At most 3000 waits of 0.02 s, 60 s in all; the assertion after it fails the test if no
		// gap came in that span.
		for (int frame = 0; frame < 3000 && !(bool)canJump.GetValue(Player); frame++)
		{
			Play.Then("wait 0.02");
		}
		Assert.True((bool)canJump.GetValue(Player));
	}

	/// <summary>The round under way is left to end by itself, frame by frame until the game-over screen has loaded; what it printed.</summary>
	internal static string WaitForGameOver()
	{
		string printed = "";
		// At most 3600 waits of 0.02 s, 72 s in all; it asserts nothing, so it returns what was
		// printed even if the game-over scene never loaded.
		for (int frame = 0; frame < 3600 && Runtime.SceneName != "GameOverScene"; frame++)
		{
			printed += Play.Then("wait 0.02");
		}
		return printed;
	}

	static void WaitForHop(int tileNum)
	{
		// At most 600 waits of 0.02 s, 12 s; the player must then stand on exactly this tile
		// number, not beyond it.
		for (int frame = 0; frame < 600 && Player.tileNum < tileNum; frame++)
		{
			Play.Then("wait 0.02");
		}
		Assert.Equal(tileNum, Player.tileNum);
	}

	[Fact]
	public void PlayOpensWithTheSelectedCharacterAndTheTutorialAndTheFirstTapStartsHopping()
	{
		Play.Start();
		PlayerPrefs.SetInt("SelectedCharacter", 2);
		string opened = Play.Then("click PlayClicked", "wait 0.2", "show");
		Assert.Contains("scene: GameScene", opened);
		Assert.Contains("sprite Dog: Dog at (0, 1)", opened);
		Assert.Contains("sprite Tutorial: Tutorial", opened);
		Assert.DoesNotContain("sprite Chicken", opened);
		// 1.9 s after the tap is still inside the 2 s start, so the round is not yet active; 0.2 s
		// more passes it.
		string waiting = Play.Then("tap", "wait 1.9", "show");
		Assert.DoesNotContain("sprite Tutorial", waiting);
		Assert.Contains("sprite Dog: Dog at (0, 1)", waiting);
		Assert.False(Player.isGameActive);
		Play.Then("wait 0.2");
		Assert.True(Player.isGameActive);
		Assert.Equal(1, Player.tileNum);
	}

	[Fact]
	public void ReplaySkipsTheTutorialAndMenuGoesBack()
	{
		StartRound();
		// A tap over a tile ends the round, and 1.1 s is the wait after which other tests see the
		// game-over screen, where ReplayClicked is pressed.
		string replay = Play.Then("tap", "wait 1.1", "click ReplayClicked", "wait 0.2", "show");
		Assert.Contains("scene: GameScene", replay);
		Assert.DoesNotContain("sprite Tutorial", replay);
		Play.Then("wait 2");
		Assert.True(Player.isGameActive);
		string menu = Play.Then("tap", "wait 1.1", "click MenuClicked", "wait 0.2", "show");
		Assert.Contains("scene: MainMenuScene", menu);
		// Two rounds have ended in this launch, so the count is 2.
		Assert.Contains("pref GameCount=2", menu);
	}

	[Fact]
	public void PathOpensWithTwoTilesThenStepsOfOneTwoOrThreeSlots()
	{
		StartRound();
		WaitForHop(3);
		int tile = 0;
		// Slot k is expected at x = -1.5k and, from slot 3 on, y = -0.75k; slot 4, for one, sits
		// at (-6, -3).
		for (int slot = 0; slot < SharedData.TilesArray.Count; slot++)
		{
			if (SharedData.TilesArray[slot] == 1)
			{
				GameObject placed = Named("Tile_" + ++tile);
				Assert.Equal(-1.5f * slot, placed.transform.position.x, 3);
				// Below slot 3 the y value is compared with itself, so only x is checked there.
				Assert.Equal(slot < 3 ? placed.transform.position.y : -0.75f * slot, placed.transform.position.y, 3);
			}
			else
			{
				// A gap may not fall in slots 0 to 2 and may not follow two gaps, so each step
				// spans one, two or three slots.
				Assert.True(slot > 2 && (SharedData.TilesArray[slot - 1] == 1 || SharedData.TilesArray[slot - 2] == 1));
			}
		}
		Assert.Equal(1, SharedData.TilesArray.Last());
		Assert.Equal(21 + 2, tile);
	}

	[Fact]
	public void EachLandingDipsTheTileGreenThenBrownAgain()
	{
		StartRound();
		WaitForHop(2);
		// Tile_2 rests at (-1.5, -0.75), the position of slot 1; 0.05 s after the landing it must
		// be green and pressed below that y, and 0.3 s later brown and back in place.
		Assert.Contains("sprite Tile_2: GreenTile", Play.Then("wait 0.05", "show"));
		Assert.True(Named("Tile_2").transform.position.y < -0.75f);
		Assert.Contains("sprite Tile_2: BrownTile at (-1.5, -0.75)", Play.Then("wait 0.3", "show"));
	}

	[Fact]
	public void TapOverAGapScoresAndLandsBeyondIt()
	{
		StartRound();
		int taps = 0;
		do
		{
			WaitForGap();
			Play.Then("tap");
			taps++;
		}
		while (SharedData.TilesArray[Player.tileNum] == 0);
		int landing = Player.tileNum;
		WaitForHop(landing + 1);
		Assert.Equal(taps, SharedData.Instance.Score);
		// Digit1 is expected to show the whole tap count, which holds only while the count stays
		// below 10.
		Assert.Contains("sprite Digit1: Digit" + taps, Play.Then("show"));
	}

	[Fact]
	public void TapOverATileEndsTheRoundOnTheGameOverScreen()
	{
		StartRound();
		string over = Play.Then("tap");
		Assert.Contains("sound: GameOver", over);
		Assert.Contains("pref GameCount=1", Play.Then("show"));
		string shown = Play.Then("wait 1.1", "show");
		Assert.Contains("scene: GameOverScene", shown);
		Assert.Contains("text Score: SCORE : 0", shown);
		Assert.Contains("text BestScore: BEST SCORE  : 0", shown);
	}

	[Fact]
	public void MissedGapFallsOntoTheGroundAndEndsTheRound()
	{
		StartRound();
		WaitForGap();
		// With no tap at the gap, the game-over sound must play within 1 s and the player must
		// drop below one unit above the ground.
		string fall = Play.Then("wait 1");
		Assert.Contains("sound: GameOver", fall);
		Assert.True(Player.transform.position.y < Named("Ground").transform.position.y + 1);
		Assert.Contains("scene: GameOverScene", Play.Then("wait 1", "show"));
	}

	[Fact]
	public void ForceTapOverAGapDoubleJumpsForTwoPoints()
	{
		StartRound();
		WaitForGap();
		int gap = Player.tileNum;
		// A single ForceTap click at the gap must score 2 and move the tile number two past the
		// gap, with no wait in between.
		Play.Then("click ForceTap");
		Assert.Equal(2, SharedData.Instance.Score);
		Assert.Equal(gap + 2, Player.tileNum);
		Assert.Contains("sprite Digit1: Digit2", Play.Then("show"));
	}

	[Fact]
	public void CoinOnALandingTileIsPickedUpWithAFloatingLabel()
	{
		// The round has not begun yet: every placed coin is destroyed and one is put 1.64 above
		// Tile_2, the first tile hopped onto.
		Play.Start("click PlayClicked", "wait 0.2");
		foreach (GameObject placed in Runtime.SceneObjects.Where(g => g.name == "Coin"))
		{
			Object.DestroyImmediate(placed);
		}
		Vector3 tile = Named("Tile_2").transform.position;
		Object.Instantiate(Named("Tiles Parent").GetComponent<TilesManager>().coinPrefab, new Vector3(tile.x, tile.y + 1.64f, 0), Quaternion.identity);
		// 2.4 s covers the 2 s start and the hop onto Tile_2, so the coin at Tile_2's x of -1.5
		// must be gone.
		string picked = Play.Then("tap", "wait 2.4", "show");
		Assert.Contains("sound: Coin", picked);
		Assert.Contains("pref CoinsCount=1", picked);
		Assert.DoesNotContain("sprite Coin: Coin at (-1.5,", picked);
		Assert.Contains("sprite CoinLabel: PlusOne", picked);
		// 0.95 s stays short of the 1.1 s after which other tests see the game-over scene, so the
		// label must vanish while the game scene still shows.
		string gone = Play.Then("tap", "wait 0.95", "show");
		Assert.Contains("scene: GameScene", gone);
		Assert.DoesNotContain("sprite CoinLabel", gone);
	}

	[Fact]
	public void CameraFollowsTheTileUnderTheCharacterWithTheDigitsBeside()
	{
		StartRound();
		WaitForHop(2);
		Transform cam = Named("CamParent").transform;
		// After the landing on Tile_2 at (-1.5, -0.75), the camera parent is expected at the
		// tile's x and 0.25 above its y.
		Assert.Equal(-1.5f, cam.position.x, 3);
		Assert.Equal(-0.5f, cam.position.y, 3);
		Play.Then("tap", "wait 0.1");
		Assert.Equal(cam.position.x, Named("Digits").transform.position.x, 3);
		// The digits keep the camera's x and sit 4 units above it.
		Assert.Equal(cam.position.y + 4, Named("Digits").transform.position.y, 3);
	}

	[Fact]
	public void BackgroundPairsLeapfrogEachHundredUnitsThatTheCameraPasses()
	{
		Play.Start("click PlayClicked", "wait 0.2");
		Transform cam = Named("CamParent").transform;
		cam.position = new Vector3(-101, -50, 0);
		Assert.Contains("sprite LowerBG1: LowerBG at (-175.14, -93.16)", Play.Then("wait 0.02", "show"));
		Assert.Contains("sprite UpperBG1: UpperBG at (-175.14, -83.16)", Play.Then("show"));
		cam.position = new Vector3(-150, -75, 0);
		Assert.Contains("sprite LowerBG2: LowerBG at (-87.57, -49.08)", Play.Then("wait 0.02", "show"));
		cam.position = new Vector3(-201, -100, 0);
		// Each leap moves a background by (-175.14, -88.16), twice the offset between the two
		// pairs: LowerBG2 goes from (-87.57, -49.08) to (-262.71, -137.24), and each upper one
		// stays 10 above its lower one.
		Assert.Contains("sprite LowerBG2: LowerBG at (-262.71, -137.24)", Play.Then("wait 0.02", "show"));
	}

	[Fact]
	public void ScoreSpeedsUpEveryFivePointsToItsCapAndReportsScoreAchievements()
	{
		Play.Start("click PlayClicked", "wait 0.2");
		ScoreManager score = Named("ScoreManager").GetComponent<ScoreManager>();
		// Speed is expected to start at 3 and gain 0.1 on each call that leaves the score on a
		// multiple of five: 5 gives 3.1, and the single 15-point call to 20 gives only 3.2.
		score.ScorePlus(4);
		Assert.Equal(3f, SharedData.Instance.speed);
		score.ScorePlus(1);
		Assert.Equal(3.1f, SharedData.Instance.speed, 3);
		score.ScorePlus(15);
		string twenty = Play.Then("show");
		Assert.Equal(3.2f, SharedData.Instance.speed, 3);
		Assert.Contains("sprite Digit1: Digit2", twenty);
		Assert.Contains("sprite Digit2: Digit0", twenty);
		// Reaching exactly 20 reports nothing; the next point, at 21, reports it, and 100 and 101
		// repeat this pattern.
		Assert.DoesNotContain("Score20points", twenty);
		score.ScorePlus(1);
		Assert.Contains("games: achievement achievement_Score20points unlocked", Play.Then());
		score.ScorePlus(4);
		for (int i = 0; i < 15; i++)
		{
			score.ScorePlus(5);
		}
		string hundred = Play.Then("show");
		// From 25 to 100 the calls stop on 16 multiples of five, more than the six steps that take
		// 3.2 to the cap of 3.8.
		Assert.Equal(3.8f, SharedData.Instance.speed, 3);
		Assert.Contains("sprite Digit3: Digit0", hundred);
		Assert.Contains("achievement_Score50points unlocked", hundred);
		Assert.DoesNotContain("Score100points", hundred);
		score.ScorePlus(1);
		Assert.Contains("achievement_Score100points unlocked", Play.Then());
	}

	[Fact]
	public void GameOverShowsTheScoreAndKeepsAndReportsABeatenHighScore()
	{
		StartRound();
		WaitForGap();
		string shown = Play.Then("tap") + WaitForGameOver() + Play.Then("show", "click RateClicked");
		// The single cleared gap scores 1, which beats the fresh high score of 0, so the score is
		// reported and stored.
		Assert.Contains("games: score 1 to best_score", shown);
		Assert.Contains("text Score: SCORE : 1", shown);
		Assert.Contains("text BestScore: BEST SCORE  : 1", shown);
		Assert.Contains("pref HighScore=1", shown);
		Assert.Contains("pref GameCount=1", shown);
		Assert.Contains("url: https://play.google.com/store/apps/details?id=", shown);
	}

	[Fact]
	public void EveryThirdGameShowsAnInterstitialUnlessAdsAreRemovedAndGamesPlayedEarnAchievements()
	{
		Play.Start();
		PlayerPrefs.SetInt("HighScore", 5);
		PlayerPrefs.SetInt("GameCount", 1);
		// GameCount seeded at 1 makes this the second game, and its score of 0 does not beat 5, so
		// there is no score report and no ad.
		string second = Play.Then("click PlayClicked", "wait 0.2", "tap", "wait 2.05", "tap", "wait 1.1", "show");
		Assert.Contains("text BestScore: BEST SCORE  : 5", second);
		Assert.DoesNotContain("games: score", second);
		Assert.DoesNotContain("interstitial shown", second);
		// The replay is the third game, when the interstitial is expected; 2.3 s covers the load
		// and the 2 s start, since a replay has no tutorial to tap away.
		string third = Play.Then("click ReplayClicked", "wait 2.3", "tap", "wait 1.1");
		Assert.Contains("ad: interstitial shown (Default)", third);
		Assert.DoesNotContain("Play5games", third);
		PlayerPrefs.SetInt("ShowAds", 1);
		PlayerPrefs.SetInt("GameCount", 5);
		// With ShowAds at 1 and the count seeded at 5, the sixth game, though a multiple of three,
		// must show no interstitial, and it earns Play5games.
		string sixth = Play.Then("click ReplayClicked", "wait 2.3", "tap", "wait 1.1", "show");
		Assert.Contains("pref GameCount=6", sixth);
		Assert.DoesNotContain("interstitial shown", sixth);
		Assert.Contains("games: achievement achievement_Play5games unlocked", sixth);
		Assert.DoesNotContain("Play10games", sixth);
	}
}
