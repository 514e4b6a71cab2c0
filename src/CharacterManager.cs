/*
 * Runs a character-selection screen whose state lives in PlayerPrefs: "SelectedCharacter" holds a
 * 1-based character number, "Locked_N" reads 1 once character N is owned and 0 (or missing) while
 * locked, and "CoinsCount" is the coin balance. Each click handler either spends coins to unlock a
 * character, reselects one already owned, or opens the coin shop after a short delay when the
 * balance is too low. After every click, ResetButtons repaints the buttons under ButtonParent from
 * the stored keys. The sprite, button and price lists are indexed by character number minus one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharacterManager : MonoBehaviour {

	/// <summary>
	/// The three sprite lists run parallel to ButtonParent's children. Each needs at least as many
	/// entries as there are children, or ResetButtons indexes past the end.
	/// </summary>
	public List<Sprite> LockedSprites = new List<Sprite> ();
	public List<Sprite> NormalSprites = new List<Sprite> ();
	public List<Sprite> SelectedSprites = new List<Sprite> ();
	
	/// <summary>
	/// The handlers index these with fixed zero-based positions; for example, Character3Clicked
	/// uses ButtonArr[2] and PriceArr[2]. PriceArr[0] is never read because Character1Clicked does
	/// no price check.
	/// </summary>
	public List<Button> ButtonArr = new List<Button> ();
	public List<int> PriceArr = new List<int> ();

	/// <summary>
	/// Shows CoinsCount. It is refreshed in Start and after each purchase.
	/// </summary>
	public Text CoinLabel;

	public Transform ButtonParent;

	/// <summary>
	/// Start replaces any value assigned here with the component found on the object tagged
	/// "google". LogScreen and LogEvent depend on it.
	/// </summary>
	public GoogleAnalyticsV3 googleAnalytics;
	// Use this for initialization
	void Start () {

		googleAnalytics = GameObject.FindGameObjectWithTag("google").GetComponent<GoogleAnalyticsV3>();
		
		// GetInt returns 0 for a missing key, so a fresh install shows 0 coins.
		CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
		
		// Paints every button from the stored state before any click is handled.
		ResetButtons ();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ResetButtons()
	{
		// Starts at 1 to match the stored SelectedCharacter value and the Locked_N key suffix,
		// while list lookups subtract one.
		int count = 1;
		// Iterating a Transform visits its direct children in hierarchy order, so child order
		// defines which character number each button represents.
		foreach (Transform tr in ButtonParent) {
						
			// Selection is tested before lock state, so the selected child gets its selected
			// sprite whatever its Locked_N value is. An unset SelectedCharacter reads 0 and
			// matches no child.
			if (PlayerPrefs.GetInt ("SelectedCharacter") == count)
			{
				tr.GetComponent<Image>().sprite = SelectedSprites[count - 1];
				// Expects each button's second child to carry a Text component.
				tr.transform.GetChild(1).GetComponent<Text>().text = "OWNED";
			
			}else
			{
				// A never-bought character has no key, which reads 0 and takes the locked sprite.
				// Its label text is left untouched.
				if(PlayerPrefs.GetInt("Locked_" + count) == 0)
				{
					tr.GetComponent<Image>().sprite = LockedSprites[count - 1];
				
				}else
				{
					tr.GetComponent<Image>().sprite = NormalSprites[count - 1];
					tr.transform.GetChild(1).GetComponent<Text>().text = "OWNED";
				}
			
			}
			
		
			count++;
		}
		
	}
	
	
	
	/// <summary>
	/// Character 1 has no lock or price check: the click stores the selection, plays the sounds and
	/// lets ResetButtons repaint every button.
	/// </summary>
	public void Character1Clicked()
	{
		LogEvent("Chicken Clicked");
		
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		
		PlayerPrefs.SetInt ("SelectedCharacter", 1);
		ButtonArr [0].GetComponent<Image> ().sprite = SelectedSprites [0];
		
		PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
		
		ResetButtons ();
		
	}
	
	/// <summary>
	/// Handles three paths for character 2. With CoinsCount 150 and PriceArr[1] 100, the balance
	/// drops to 50, Locked_2 becomes 1 and the character is selected. With 80 coins, nothing is
	/// stored and the coin shop opens. If the character is already owned, it is only selected.
	/// </summary>
	public void Character2Clicked()
	{
		LogEvent("Dog Clicked");
		
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		
		if (PlayerPrefs.GetInt ("Locked_2") == 0) {
			
			// The check uses >=, so an exact balance buys the character and leaves 0, and a price
			// of 0 unlocks it for free.
			if(PlayerPrefs.GetInt ("CoinsCount") >= PriceArr[1])
			{
				// Rereads the stored balance and writes back the difference before the label is
				// refreshed from storage.
				PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount")- PriceArr[1]);
				CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
				
				ButtonArr [1].GetComponent<Image> ().sprite = SelectedSprites [1];
				ButtonArr [1].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
				
				// Setting the key to 1 makes later clicks take the owned branch below, with no
				// further charge.
				PlayerPrefs.SetInt("Locked_2", 1);
				
				PlayerPrefs.SetInt ("SelectedCharacter", 2);
				
				PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
				
				// Submitted only on the purchase path, not when an owned character is reselected.
				IxreLix.getInstance.SubmitAchievementWithName(100, "UnlockDog", true); 
				
			}else
			{
				// Invoke schedules LoadCoinShop by name 0.1 s later, so ResetButtons below still
				// runs in this frame.
				Invoke("LoadCoinShop", 0.1f);
			}
			
			
			
			
		}else
		{
			// The already-owned path only changes the selection and does not touch the coins.
			PlayerPrefs.SetInt ("SelectedCharacter", 2);
			
			PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
			
			ButtonArr [1].GetComponent<Image> ().sprite = SelectedSprites [1];
			ButtonArr [1].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
		}
		
		// Runs on every path, including the insufficient-coins path just before the shop loads.
		ResetButtons ();
		
	}
	
	/// <summary>
	/// Same flow as Character2Clicked for character 3, using index 2 and key Locked_3.
	/// </summary>
	public void Character3Clicked()
	{
		LogEvent("Cat Clicked");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();

		if (PlayerPrefs.GetInt ("Locked_3") == 0) {
			
			if(PlayerPrefs.GetInt ("CoinsCount") >= PriceArr[2])
			{
			
				PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount")- PriceArr[2]);
				CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
				
				ButtonArr [2].GetComponent<Image> ().sprite = SelectedSprites [2];
				ButtonArr [2].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
				
				PlayerPrefs.SetInt("Locked_3", 1);
				
				PlayerPrefs.SetInt ("SelectedCharacter", 3);
				
				PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
				
				IxreLix.getInstance.SubmitAchievementWithName(100, "UnlockCat", true); 
				
			}else
			{
				Invoke("LoadCoinShop", 0.1f);
			}
			
			
			
			
		}else
		{
			PlayerPrefs.SetInt ("SelectedCharacter", 3);
			
			PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
			
			ButtonArr [2].GetComponent<Image> ().sprite = SelectedSprites [2];
			ButtonArr [2].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
		}
		
		ResetButtons ();
		

	}
	
	/// <summary>
	/// Same flow as Character2Clicked for character 4, using index 3 and key Locked_4.
	/// </summary>
	public void Character4Clicked()
	{
		LogEvent("Goat Clicked");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		
		if (PlayerPrefs.GetInt ("Locked_4") == 0) {
			
			if(PlayerPrefs.GetInt ("CoinsCount") >= PriceArr[3])
			{
			
				PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount")- PriceArr[3]);
				CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
				
				ButtonArr [3].GetComponent<Image> ().sprite = SelectedSprites [3];
				ButtonArr [3].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
				
				PlayerPrefs.SetInt("Locked_4", 1);
				
				PlayerPrefs.SetInt ("SelectedCharacter", 4);
				
				PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
				
				IxreLix.getInstance.SubmitAchievementWithName(100, "UnlockGoat", true); 
				
			}else
			{
				Invoke("LoadCoinShop", 0.1f);
			}
			
			
			
			
		}else
		{
			PlayerPrefs.SetInt ("SelectedCharacter", 4);
			
			PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
			
			ButtonArr [3].GetComponent<Image> ().sprite = SelectedSprites [3];
			ButtonArr [3].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
		}
		
		ResetButtons ();
		
	}
	
	/// <summary>
	/// Same flow as Character2Clicked for character 5, using index 4 and key Locked_5.
	/// </summary>
	public void Character5Clicked()
	{
		LogEvent("Bull Clicked");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();

		if (PlayerPrefs.GetInt ("Locked_5") == 0) {
			
			if(PlayerPrefs.GetInt ("CoinsCount") >= PriceArr[4])
			{
			
				PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount")- PriceArr[4]);
				CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
				
				ButtonArr [4].GetComponent<Image> ().sprite = SelectedSprites [4];
				ButtonArr [4].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
				
				PlayerPrefs.SetInt("Locked_5", 1);
				
				PlayerPrefs.SetInt ("SelectedCharacter", 5);
				
				PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
				
				IxreLix.getInstance.SubmitAchievementWithName(100, "UnlockBull", true); 
			}else
			{
				Invoke("LoadCoinShop", 0.1f);
			}
			
			
			
			
		}else
		{
			PlayerPrefs.SetInt ("SelectedCharacter", 5);
			
			PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
			
			ButtonArr [4].GetComponent<Image> ().sprite = SelectedSprites [4];
			ButtonArr [4].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
		}
		
		ResetButtons ();
		
	}
	
	/// <summary>
	/// Same flow as Character2Clicked for character 6, using index 5 and key Locked_6.
	/// </summary>
	public void Character6Clicked()
	{
		LogEvent("Monkey Clicked");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		if (PlayerPrefs.GetInt ("Locked_6") == 0) {
			
			if(PlayerPrefs.GetInt ("CoinsCount") >= PriceArr[5])
			{
			
				PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount")- PriceArr[5]);
				CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
				
				ButtonArr [5].GetComponent<Image> ().sprite = SelectedSprites [5];
				ButtonArr [5].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
				
				PlayerPrefs.SetInt("Locked_6", 1);
				
				PlayerPrefs.SetInt ("SelectedCharacter", 6);
				
				PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
				
				IxreLix.getInstance.SubmitAchievementWithName(100, "UnlockMonkey", true); 
			
			
			}else
			{
				Invoke("LoadCoinShop", 0.1f);
			}
			
			
			
			
		}else
		{
			PlayerPrefs.SetInt ("SelectedCharacter", 6);
			
			PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
			
			ButtonArr [5].GetComponent<Image> ().sprite = SelectedSprites [5];
			ButtonArr [5].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
		}
		
		ResetButtons ();
	}
	
	/// <summary>
	/// Same flow as Character2Clicked for character 7, using index 6 and key Locked_7. ButtonArr,
	/// PriceArr and the sprite lists therefore need at least seven entries.
	/// </summary>
	public void Character7Clicked()
	{
		LogEvent("Unicorn Clicked");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		if (PlayerPrefs.GetInt ("Locked_7") == 0) {
			
			if(PlayerPrefs.GetInt ("CoinsCount") >= PriceArr[6])
			{
			
				PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount")- PriceArr[6]);
				CoinLabel.text = PlayerPrefs.GetInt ("CoinsCount").ToString ();
				
				ButtonArr [6].GetComponent<Image> ().sprite = SelectedSprites [6];
				ButtonArr [6].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
				
				PlayerPrefs.SetInt("Locked_7", 1);
				
				PlayerPrefs.SetInt ("SelectedCharacter", 7);
				
				PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
				
				IxreLix.getInstance.SubmitAchievementWithName(100, "UnlockUnicorn", true); 
			
			
			}else
			{
				Invoke("LoadCoinShop", 0.1f);
			}
			
			
			
			
		}else
		{
			PlayerPrefs.SetInt ("SelectedCharacter", 7);
			
			PersistentHumbleSingleton<AudioManager>.Instance.playAnimalSound ();
			
			ButtonArr [6].GetComponent<Image> ().sprite = SelectedSprites [6];
			ButtonArr [6].transform.GetChild(1).GetComponent<Text>().text = "OWNED";
		}
		
		ResetButtons ();
		
	}
	
	
	
	/// <summary>
	/// Logs the event, plays the click sound and loads the main menu 0.1 s later through Invoke.
	/// </summary>
	public void BackClicked()
	{
		LogEvent("Back Clicked");
		PersistentHumbleSingleton<AudioManager>.Instance.PlayButtonClicked();
		
		Invoke ("LoadMainMenu", 0.1f);
		
	}
	
	/// <summary>
	/// Loads the shop at once, with no click sound, analytics event or delay.
	/// </summary>
	public void CoinClicked()
	{
		SceneManager.LoadScene ("CoinShop");
	}
	
	void LoadCoinShop()
	{
		SceneManager.LoadScene ("CoinShop");
	}
	
	
	void LoadMainMenu()
	{
		SceneManager.LoadScene ("MainMenuScene");
	}
	
	/// <summary>
	/// Sends a screen-view hit named screenName. googleAnalytics must already be set by Start.
	/// </summary>
	public void LogScreen(string screenName)
	{
		googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName(screenName));
	}
	
	/// <summary>
	/// Every event goes under the fixed "General Events" category, with eventName as the action.
	/// </summary>
	public void LogEvent(string eventName)
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
		    .SetEventCategory("General Events")
		    .SetEventAction(eventName));
	}

}
