/*
 * Runs the coin shop screen. Each pack button logs an event, plays a click sound and asks IxreLix
 * to buy a product id. The result arrives later through IxreLix's purchase event, which this
 * component subscribes to only while it is enabled. OnPurchaseFinished then adds the matching
 * pack's coins to CoinsCount in PlayerPrefs and refreshes CoinLabel. Start finds the analytics
 * component and logs the screen view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoinsManager : MonoBehaviour {

	public Text CoinLabel;
	
	/// <summary>
	/// Set only in Start, so LogScreen or LogEvent calls made before Start would find it null.
	/// </summary>
	GoogleAnalyticsV3 googleAnalytics;
	// Use this for initialization
	void Start () {

		googleAnalytics = GameObject.FindGameObjectWithTag("google").GetComponent<GoogleAnalyticsV3>();
		LogScreen("Coin Shop Screen");
		CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
	}
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the handlers registered only while the
	/// component is active, so purchase results are not delivered to a disabled or destroyed shop.
	/// </summary>
	void OnEnable()
	{
		IxreLix.OnInAppPurchaseRequestFinishedEvent += OnPurchaseFinished;
		IxreLix.OnRestorePurchasesRequestFinishedEvent += OnPurchasesRestoreFinished;
	}
	void OnDisable()
	{
		IxreLix.OnInAppPurchaseRequestFinishedEvent -= OnPurchaseFinished;
		IxreLix.OnRestorePurchasesRequestFinishedEvent -= OnPurchasesRestoreFinished;
	}
	
	public void OnPurchasesRestoreFinished (string[] itemids)
	{
		for(int i = 0; i < itemids.Length ; i++)
		{
			
		}
	}
	
	
	
	/// <summary>
	/// Compares each id separately, and only a true result adds coins. Unknown ids and false
	/// results change nothing. For example, pack 2 succeeding on a balance of 40 stores 540.
	/// </summary>
	public void OnPurchaseFinished(string itemid,bool result)
	{
		if(itemid == "com.welverio.forcechicken.coinpack1" && result)
		{
			PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount") + 100);
			CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
		}
		if(itemid == "com.welverio.forcechicken.coinpack2" && result)
		{
			PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount") + 500);
			CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
		}
		if(itemid == "com.welverio.forcechicken.coinpack3" && result)
		{
			PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount") + 1000);
			CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
		}
		if(itemid == "com.welverio.forcechicken.coinpack4" && result)
		{
			PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount") + 2000);
			CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Only starts the purchase; coins change later, when OnPurchaseFinished receives the result.
	/// </summary>
	public void Coin1Clicked()
	{
		LogEvent("CoinPack 1 Clicekd");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		IxreLix.getInstance.BuyItemWithID ("com.welverio.forcechicken.coinpack1");
	}
	
	public void Coin2Clicked()
	{
		LogEvent("CoinPack 2 Clicekd");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		IxreLix.getInstance.BuyItemWithID ("com.welverio.forcechicken.coinpack2");
	}
	
	public void Coin3Clicked()
	{
		LogEvent("CoinPack 3 Clicekd");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		IxreLix.getInstance.BuyItemWithID ("com.welverio.forcechicken.coinpack3");
	}
	
	public void Coin4Clicked()
	{
		LogEvent("CoinPack 4 Clicekd");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		IxreLix.getInstance.BuyItemWithID ("com.welverio.forcechicken.coinpack4");
	}
	
	public void BackClicked()
	{
		LogEvent("Back button Clicekd");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		// Invoke runs LoadMainMenu by name 0.1 s later.
		Invoke ("LoadMainMenu", 0.1f);

	}
	
	void LoadMainMenu()
	{
		SceneManager.LoadScene ("MainMenuScene");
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
