/*
 * Fills the game-over screen with the stored high score and the current score from SharedData. It
 * then shows an interstitial every third game unless ShowAds is nonzero, submits play-count
 * achievements and silences the background music. The buttons replay, return to the menu, open the
 * store page or share the score, and each first logs an analytics event and plays a click sound.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ChartboostSDK;

public class GameOverController : MonoBehaviour {

	/// <summary>
	/// Both labels are looked up by object name in Start, so objects named "BestScore" and "Score"
	/// must exist in the scene.
	/// </summary>
	Text BestScoreLable;
	Text ScoreLabel;
	
	GoogleAnalyticsV3 googleAnalytics;
	// Use this for initialization
	void Start () {
	
		googleAnalytics = GameObject.FindGameObjectWithTag("google").GetComponent<GoogleAnalyticsV3>();
		
		LogScreen("Game Over Screen");
		
		BestScoreLable = GameObject.Find ("BestScore").GetComponent<Text> ();
		ScoreLabel = GameObject.Find ("Score").GetComponent<Text> ();
		BestScoreLable.text = "BEST SCORE  : " + PlayerPrefs.GetInt ("HighScore").ToString ();
		ScoreLabel.text = "SCORE : " + PersistentHumbleSingleton<SharedData>.Instance.Score.ToString ();
		// With GameCount 6, 6 % 3 is 0, so the ad shows when ShowAds is 0. A missing GameCount
		// reads 0 and also qualifies. Caching right after showing prepares the next interstitial.
		if (PlayerPrefs.GetInt ("GameCount") % 3 == 0 && PlayerPrefs.GetInt ("ShowAds") == 0) {
			
			Chartboost.showInterstitial(CBLocation.Default);
			Chartboost.cacheInterstitial(CBLocation.Default);
			}
		
		CheckAcheivements ();
		
		// Sets the shared music source's volume to 0, and nothing in this class restores it.
		PersistentHumbleSingleton<AudioManager>.Instance.BGM.volume = 0;
	}
	
	public void CheckAcheivements()
	{
		// The thresholds are independent ifs, not else-ifs. At GameCount 60, Play5games,
		// Play10games and Play50games are all submitted, and this repeats on every game over.
		if (PlayerPrefs.GetInt("GameCount") >= 5) {
		
				IxreLix.getInstance.SubmitAchievementWithName(100, "Play5games", true); 
				
			
			}
			
			if (PlayerPrefs.GetInt("GameCount") >= 10) {
		
				IxreLix.getInstance.SubmitAchievementWithName(100, "Play10games", true); 
				
			
			}
			
			if (PlayerPrefs.GetInt("GameCount") >= 50) {
		
				IxreLix.getInstance.SubmitAchievementWithName(100, "Play50games", true); 
				
			
			}
			
			if (PlayerPrefs.GetInt("GameCount") >= 100) {
		
				IxreLix.getInstance.SubmitAchievementWithName(100, "Play100games", true); 
				
			}
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void ReplayClicked()
	{
		LogEvent("Replay Button Clicked");
		// Clears TutorialOn before the game scene reloads.
		PlayerPrefs.SetInt ("TutorialOn", 0);
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked ();
		Invoke ("LoadGame", 0.1f);
	}
	
	void LoadGame()
	{
		SceneManager.LoadScene ("GameScene");
	}
	
	public void MenuClicked()
	{
		LogEvent("Menu Button Clicked");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked ();
		Invoke ("LoadMenu", 0.1f);
	}
	
	void LoadMenu()
	{
		SceneManager.LoadScene ("MainMenuScene");
	}
	
	public void RateClicked()
	{
		LogEvent("Rate Button Clicked");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.welverio.forcechicken");
	}
	
	public void ShareClicked()
	{
		LogEvent("Share Button Clicked");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked ();
		
		// Builds the share message by concatenating the current score into the text.
		IxreLix.getInstance.MediaShareWithText("Hey! I just scored " + PersistentHumbleSingleton<SharedData>.Instance.Score 
			+ " points in Avoid the Pit.Can you beat my high scores?  \n Download Now \n https://play.google.com/store/apps/details?id=com.welverio.forcechicken", "Avoid the Pit");
	
	}
	
	public void LogScreen(string screenName)
	{
		googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName(screenName));
	}
	
	public void LogEvent(string eventName)
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
		    .SetEventCategory("General Events")
		    .SetEventAction(eventName));
	}
}
