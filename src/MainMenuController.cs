/*
 * Runs the main menu scene. On start it sets first-run PlayerPrefs keys, fills the best-score and
 * coin labels, applies the saved mute state and prepares both ad services. Each button handler
 * logs an analytics event through LogEvent and, in most cases, plays the click sound through
 * AudioManager. It then loads a scene, opens a web page, or calls IxreLix for purchases, restores,
 * leaderboards and achievements. Purchase and restore results return through IxreLix events
 * subscribed in OnEnable, and a remove-ads result stores ShowAds as 1. A fully watched video ad
 * adds 10 coins and updates the coin label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using ChartboostSDK;

public class MainMenuController : MonoBehaviour {

	/// <summary>
	/// Start looks these up by object name, so AdCallbackhandler can only write CoinLabel after
	/// Start has run.
	/// </summary>
	Text BestScoreLable;
	Text CoinLabel;
	public Sprite SoundOn,SoundOff;
	public Button SoundBtn;


	/// <summary>
	/// Start finds this by the "google" tag. LogScreen and LogEvent call it, so they need Start to
	/// have run first.
	/// </summary>
	GoogleAnalyticsV3 googleAnalytics;


    void OnEnable()
    {
        // These subscriptions to static IxreLix events are removed again in OnDisable, so a
        // disabled or destroyed menu stops receiving purchase callbacks.
        IxreLix.OnInAppPurchaseRequestFinishedEvent += OnPurchaseFinished;
        IxreLix.OnNativeAlertButtonClicked += BuyItem;
        IxreLix.OnRestorePurchasesRequestFinishedEvent += OnPurchasesRestoreFinished;
    }

    void OnDisable()
    {
        IxreLix.OnInAppPurchaseRequestFinishedEvent -= OnPurchaseFinished;
        IxreLix.OnNativeAlertButtonClicked -= BuyItem;
        IxreLix.OnRestorePurchasesRequestFinishedEvent -= OnPurchasesRestoreFinished;
    }

    public void OnPurchasesRestoreFinished(string[] itemids)
    {
        // Checks every restored id. Only the remove-ads product id sets ShowAds, and an empty
        // array changes nothing.
        for (int i = 0; i < itemids.Length; i++)
        {
            if (itemids[i] == "com.welverio.forcechicken.removeads")
            {
                PlayerPrefs.SetInt("ShowAds", 1);
            }
        }
    }

    void BuyItem(int btnindex)
    {
        // Only button index 1 starts the purchase. Any other index does nothing.
        if (btnindex == 1)
        {
            IxreLix.getInstance.BuyItemWithID("com.welverio.forcechicken.removeads");
        }
    }

    public void OnPurchaseFinished(string itemid, bool result)
    {
        // Only a successful result for the remove-ads id is saved. A failed result or any other id
        // leaves PlayerPrefs unchanged.
        if (itemid == "com.welverio.forcechicken.removeads" && result == true)
        {
            PlayerPrefs.SetInt("ShowAds", 1);
        }
    }
    // Use this for initialization
    void Start () {
		Application.targetFrameRate = 60;

        googleAnalytics = GameObject.FindGameObjectWithTag("google").GetComponent<GoogleAnalyticsV3>();
        LogScreen ("Main Menu Scene");

		// GetInt returns 0 for a missing key, so this block runs only until FirstTime is saved. It
		// selects character 1, sets coins to 0 and marks Locked_1 as 1.
		if(PlayerPrefs.GetInt("FirstTime")==0)
		 {
			PlayerPrefs.SetInt("FirstTime",1);
			PlayerPrefs.SetInt("SelectedCharacter",1);
			PlayerPrefs.SetInt("CoinsCount",0);
			PlayerPrefs.SetInt("Locked_1",1);

		 }

		BestScoreLable = GameObject.Find("BestScore").GetComponent<Text>();
		CoinLabel = GameObject.Find("CoinText").GetComponent<Text>();
		CoinLabel.text=PlayerPrefs.GetInt("CoinsCount").ToString();

		// HighScore is written by PlayerManager.GameOver. A missing key shows 0.
		BestScoreLable.text = "BEST SCORE  : "+ PlayerPrefs.GetInt("HighScore").ToString();
		Invoke("Checksound",0.1F);
        // Caches a default-location interstitial and initializes the ads service, so that
        // Advertisement.IsReady in ShowAd can later report an ad.
        Chartboost.cacheInterstitial(CBLocation.Default);
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    }

	void Checksound()
	{
		// A MuteOn of 0 means sound on: music is set to 0.15 and started. Any other value silences
		// both the music and effects sources and shows the off sprite.
		if(PlayerPrefs.GetInt("MuteOn")==0)
		{
			SoundBtn.GetComponent<Image>().sprite=SoundOn;
			AudioManager.Instance.BGM.volume=0.15f;						//	if sound is On , play music
			AudioManager.Instance.playBGM();
		}
		else{
			AudioManager.Instance.BGM.volume=0f;
			AudioManager.Instance.MyAudioSource.volume=0f;
			SoundBtn.GetComponent<Image>().sprite=SoundOff;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void VideoClicked()
    {
        LogEvent("Video Button Clicked");
        AudioManager.Instance.PlayButtonClicked();
        ShowAd();
    }

	public void PlayClicked()
	{
        LogEvent("Play Button Clicked");
        // Sets TutorialOn and the shared tutorial flag before the scene loads. PlayerSelector then
        // shows the tutorial, and PlayerManager waits for the first touch before the first hop.
        // The load itself is delayed 0.1 seconds through Invoke.
        PlayerPrefs.SetInt("TutorialOn", 1);
		SharedData.Instance.tutorailOn = true;
		AudioManager.Instance.PlayButtonClicked();
		Invoke("LoadPlay",0.1f);
	}


	void LoadPlay()
	{
		SceneManager.LoadScene("GameScene");
	}
    

    public void MoreGamesClicked()
    {
        LogEvent("More Games Button Clicked");
        AudioManager.Instance.PlayButtonClicked();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void RemoveAdsClicked()
    {
        LogEvent("Remove Ads Button Clicked");
        AudioManager.Instance.PlayButtonClicked();
        // The purchase request is sent and the native alert is shown. The alert's button result
        // comes back through BuyItem.
        IxreLix.getInstance.BuyItemWithID("com.welverio.forcechicken.removeads");
        IxreLix.getInstance.ShowNativeAlert("Remove Ads", "Want to remove those pesky ads? For less than the price of half a cup of coffee? Thats a great deal and keeps us working hard for your next cool game!", "Not Now", "Buy");
        LogEvent("removeAds Clicked");
    }

    public void LeaderBoardClicked()
	{
        LogEvent("LeaderBoard Button Clicked");
        AudioManager.Instance.PlayButtonClicked();
        IxreLix.getInstance.ShowLeaderboards();
    }

    public void AcheivementsClicked()
    {
        LogEvent("Acheivements Button Clicked");
        AudioManager.Instance.PlayButtonClicked();
        IxreLix.getInstance.ShowAchievements();
    }

    public void FBLikeClicked()
	{
        LogEvent("Like Button Clicked");
        AudioManager.Instance.PlayButtonClicked();
        Application.OpenURL("http://www.facebook.com/welverio");
	}

	public void CoinClicked()
	{
		// Unlike the other buttons, this loads the shop scene at once, with no analytics event and
		// no click sound.
		SceneManager.LoadScene("CoinShop");

	}
		
	public void SoundClicked()
	{
        LogEvent("Sound Button Clicked");
        // Toggles MuteOn. When muting, the click sound plays before both volumes drop to 0. When
        // unmuting, effects return to 1 and music to 0.15, and the music restarts.
        if (PlayerPrefs.GetInt("MuteOn")==0)
		{
			AudioManager.Instance.PlayButtonClicked();
			PlayerPrefs.SetInt("MuteOn",1);
			SoundBtn.GetComponent<Image>().sprite=SoundOff;
			AudioManager.Instance.MyAudioSource.volume=0f;

			AudioManager.Instance.BGM.volume=0f;
		}
		else
		{
			PlayerPrefs.SetInt("MuteOn",0);
			SoundBtn.GetComponent<Image>().sprite=SoundOn;
			AudioManager.Instance.MyAudioSource.volume=1f;
			AudioManager.Instance.BGM.volume=0.15f;

			AudioManager.Instance.playBGM();
		}
	}



	public void RestoreClicked(){
        LogEvent("Restore Purchase Button Clicked");
        AudioManager.Instance.PlayButtonClicked();
        // Restored ids arrive later through OnPurchasesRestoreFinished.
        IxreLix.getInstance.RestorePurchases();
	}

	public void StoreClicked()
	{
        LogEvent("Store Button Clicked");
        AudioManager.Instance.PlayButtonClicked();
        Invoke("LoadStore",0.1f);
	}

	void LoadStore()
	{
		SceneManager.LoadScene("CharacterShop");
	}
    public void LogScreen(string screenName)
    {
        googleAnalytics.LogScreen(
         new AppViewHitBuilder()
          .SetScreenName(screenName));
    }
    public void LogEvent(string eventName)
    {
        // Every event goes under the single "General Events" category, with the given name as its
        // action.
        googleAnalytics.LogEvent(
           new EventHitBuilder()
              .SetEventCategory("General Events")
              .SetEventAction(eventName));
    }

    public void ShowAd(string zone = "")
    {
        // Check the argument passed to this method, which will determine which ad we show
        if (string.Equals(zone, string.Empty))
        {
            // No string passed, so use default/preset.
            zone = null;
        }

        // An empty zone is first turned into null so that Show uses the default placement. The
        // result handler is attached before the ad is shown.
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        // If the ads are ready, show the one specified
        if (Advertisement.IsReady())
        {
            Advertisement.Show(zone, options);
        }
    }

    // This method handles the result of any ad we've requested
    private void AdCallbackhandler(ShowResult result)
    {
        // Only Finished gives a reward: the stored coin count goes up by 10 (for example, 35
        // becomes 45) and the label is refreshed. Skipped and Failed only write to the log.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt("CoinsCount") + 10);
                CoinLabel.text = PlayerPrefs.GetInt("CoinsCount").ToString();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }

    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
}
