/*
 * Connects game code to native store, leaderboard, achievement, sharing and alert features, and
 * picks an iOS or Android route at each call from Application.platform. One IxreLix component is
 * kept alive across scenes. In Awake it registers the inspector's StoreItem list, on iOS through
 * extern functions linked into the app and on Android through a Java plugin object that most
 * Android helpers call. Results come back as pipe-delimited strings to public callback methods,
 * which parse them and raise static events that game code subscribes to. The Android side also
 * keeps a list of owned items, which grows from inventory queries and from non-consumable
 * purchases.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;
using ChartboostSDK;

/// <summary>
/// Product id plus consumable flag, in the form the Android Java plugin receives and reports them.
/// </summary>
[Serializable]
public class PlayStoreItem
{
    public string ItemID;
    public bool isConsumeable;

    public PlayStoreItem(string itemid, bool isconsumeable)
    {
        ItemID = itemid;
        isConsumeable = isconsumeable;
    }

    /// <summary>
    /// Parses "id|flag", and only a flag of "0" gives false, so "gem|1" and "gem|x" both become
    /// consumable. The text must hold at least one '|' because split[1] is read.
    /// </summary>
    public PlayStoreItem(string itemdata)
    {
        string[] split = itemdata.Split('|');
        this.ItemID = split[0];
        if (split[1] == "0")
        {
            this.isConsumeable = false;
        }
        else
        {
            this.isConsumeable = true;
        }
    }
}

/// <summary>
/// Maps one achievement Name to its iOS and Android ids. SubmitAchievementWithName looks entries up
/// by Name and takes the id for the running platform.
/// </summary>
[Serializable]
public class TeensyAchievement
{
    public string Name;
    public string iOSID;
    public string androidID;
    public string points;

}

/// <summary>
/// Inspector-set product entry. Awake registers each itemSKU with the native store, and
/// BuyItemWithName resolves itemName to itemSKU.
/// </summary>
[Serializable]
public class StoreItem
{
    public string itemName;
    public string itemSKU;
    public string itemPrice;
    public bool isConsumeable;

}



public class IxreLix : MonoBehaviour
{
    /// <summary>
    /// Each extern below is resolved from native code linked into the iOS app ("__Internal"), and
    /// every call site in this class wraps it in an IPhonePlayer check, so other platforms never
    /// reach it. Booleans and numbers cross as strings.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "HelloFromUnity")]
    private static extern void
    HelloFromUnity();


    [DllImport("__Internal", EntryPoint = "Teensy_MediaShare")]
    private static extern void
    Teensy_MediaShare(string text, string encodedMedia);

    [DllImport("__Internal", EntryPoint = "Teensy_OpenURL")]
    private static extern void
    Teensy_OpenURL(string url);

    [DllImport("__Internal", EntryPoint = "Teensy_AddStoreItem")]
    private static extern void
    Teensy_AddStoreItem(string storeitemid, string isConsumeable);

    [DllImport("__Internal", EntryPoint = "Teensy_SetupIApps")]
    private static extern void
    Teensy_SetupIApps();

    [DllImport("__Internal", EntryPoint = "Teensy_BuyItemWithItemID")]
    private static extern void
    Teensy_BuyItemWithItemID(string itemid);

    [DllImport("__Internal", EntryPoint = "Teensy_RestorePurchases")]
    private static extern void
    Teensy_RestorePurchases();

    [DllImport("__Internal", EntryPoint = "Teensy_AuthenticateLocalPlayer")]
    private static extern void
    Teensy_AuthenticateLocalPlayer();

    [DllImport("__Internal", EntryPoint = "Teensy_ReportScore")]
    private static extern void
    Teensy_ReportScore(string leaderboardIdentifier, string score);

    [DllImport("__Internal", EntryPoint = "Teensy_ShowLeaderboards")]
    private static extern void
    Teensy_ShowLeaderboards(string leaderboardId, string scope);

    [DllImport("__Internal", EntryPoint = "Teensy_ShowAchievements")]
    private static extern void
    Teensy_ShowAchievements();

    [DllImport("__Internal", EntryPoint = "Teensy_ResetAchievements")]
    private static extern void
    Teensy_ResetAchievements();

    [DllImport("__Internal", EntryPoint = "Teensy_SubmitAchievement")]
    private static extern void
    Teensy_SubmitAchievement(string percentCompleted, string identifier, string notifyComplete);

    [DllImport("__Internal", EntryPoint = "Teensy_ShowAlert")]
    private static extern void
	Teensy_ShowAlert(string title, string message, string canceltitle, string othertitle);


    /// <summary>
    /// Cached singleton, set by the first Awake or found lazily by getInstance.
    /// </summary>
    static IxreLix _instance = null;



    /// <summary>
    /// Fully qualified Java class that Awake instantiates into jo on Android.
    /// </summary>
    private string Java_Class = "com.welverio.socialplugin.SocialPlugin";
    /// <summary>
    /// Items owned on Android, filled by onQueryInventoryFinished and by successful non-consumable
    /// purchases. Both paths check ItemID first, so the list never holds two entries with the same
    /// ItemID.
    /// </summary>
    private List<PlayStoreItem> StoreInventoryItems = new List<PlayStoreItem>();
    /// <summary>
    /// Java plugin object, created only in the Android branch of Awake. Every method that calls
    /// jo.Call therefore needs Awake to have run on Android first.
    /// </summary>
    AndroidJavaObject jo;
    /// <summary>
    /// First '|' field of the authentication reply, set only by onAuthenticateLocalPlayer.
    /// </summary>
    private string PlayerID = string.Empty;


    /// <summary>
    /// Title and body passed from the MediaShare methods to the Android share code. The screenshot
    /// coroutine reads them one frame after they are set.
    /// </summary>
    private string MediaShareTitle;
    private string MediaShareBody;
    public GameObject googleAnalytics;
    /// <summary>
    /// Given to Android billing setup in Awake only when it is not empty.
    /// </summary>
    public string Base64EncodedPublicKey;
    public delegate void InAppPurchaseRequestFinishedAction(string itemsku, bool success);
    public delegate void RestorePurchasesRequestFinishedAction(string[] purchaseditems);
    public delegate void NativeAlertAction(int index);
    /// <summary>
    /// These events are static, so handlers stay registered regardless of scene objects. Each raise
    /// checks for null first, so an event without handlers is skipped.
    /// </summary>
    public static event NativeAlertAction OnNativeAlertButtonClicked;
    public static event InAppPurchaseRequestFinishedAction OnInAppPurchaseRequestFinishedEvent;
    public static event RestorePurchasesRequestFinishedAction OnRestorePurchasesRequestFinishedEvent;

    /// <summary>
    /// Returns the cached instance, or searches the scene when the cache is empty or holds a
    /// destroyed object, since Unity's overloaded bool test treats both as false. Still returns
    /// null if no IxreLix exists.
    /// </summary>
    public static IxreLix getInstance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<IxreLix>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Android copy of InappItems built in Awake. OnIabPurchaseFinished uses it to learn whether a
    /// bought sku is consumable.
    /// </summary>
    private PlayStoreItem[] PlayStoreItems;
    /// <summary>
    /// Android only. EnablePlayGameServices gates initialization in Awake, and
    /// AutoLoginPlayGameServices is forwarded as "1" or "0".
    /// </summary>
    public bool AutoLoginPlayGameServices;
    public bool EnablePlayGameServices;

    public StoreItem[] InappItems;

    /// <summary>
    /// One leaderboard per platform, used by ReportScore and ShowLeaderboards.
    /// </summary>
    public string iOSLeaderboardID;
    public string AndroidLeaderboardID;
    public TeensyAchievement[] Achievements;


    /// <summary>
    /// Set and cleared only by the authentication callbacks.
    /// </summary>
    private bool IsPlayerAuthenticated;

    /// <summary>
    /// The first instance becomes the singleton and survives scene loads, while any later copy
    /// destroys its whole GameObject at once. On iOS each StoreItem is registered here, so Start's
    /// SetupInapps sees the full list. On Android the Java object is created before setStoreItem,
    /// billing and Play Games setup, because all of them call through jo.
    /// </summary>
    void Awake()
    {
        if (_instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            // Spawns the analytics prefab only for the surviving instance.
            Instantiate(googleAnalytics);
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (InappItems.Length > 0)
                {
                    foreach (StoreItem item in InappItems)
                    {
                        this.AddStoreItem(item.itemSKU, item.isConsumeable);
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                // Example: three StoreItems give a PlayStoreItems array of length 3, filled at
                // indexes 0 to 2 in inspector order.
                PlayStoreItems = new PlayStoreItem[InappItems.Length];
                int index = 0;
                foreach (StoreItem item in InappItems)
                {
                    PlayStoreItems[index] = new PlayStoreItem(item.itemSKU, item.isConsumeable);
                    index++;
                }
                jo = new AndroidJavaObject(this.Java_Class); //creating a unity object of android java class

                for (int i = 0; i < PlayStoreItems.Length; i++)
                {
                    this.setStoreItem(PlayStoreItems[i].ItemID, PlayStoreItems[i].isConsumeable);
                }
                // An empty key skips billing setup entirely.
                if (Base64EncodedPublicKey != string.Empty)
                {
                    InitializeGooglePlayInappBilling(Base64EncodedPublicKey);
                }

                if (EnablePlayGameServices)
                {
                    InitializePlayGameServices(AutoLoginPlayGameServices);
                }
            }
        }
    }

    /// <summary>
    /// Start runs after every Awake in the scene, so the iOS items queued in Awake are already
    /// registered when setup begins.
    /// </summary>
    void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            this.SetupInapps();
        }
        
    }

    /// <summary>
    /// Only iOS shows an alert. On other platforms the call does nothing and no button event fires.
    /// </summary>
    public void ShowNativeAlert(string title, string message, string cancelbtntitle, string otherbtntitle)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_ShowAlert(title, message, cancelbtntitle, otherbtntitle);
        }
    }

    public void TestFunction()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            HelloFromUnity();
        }
    }



    /// <summary>
    /// iOS shares the message with an empty media string and does not use title. Android stores
    /// both values and starts a coroutine that captures the screen. Other platforms do nothing.
    /// </summary>
    public void MediaShareWithText(string message, string title)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_MediaShare(message, string.Empty);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.MediaShareBody = message;
            this.MediaShareTitle = title;
            this.ShareHighScore();
        }
    }

    /// <summary>
    /// iOS receives the texture as base64 of its PNG bytes. Android writes the PNG to a file and
    /// shares the file.
    /// </summary>
    public void MediaShareWithTextAndScreenshots(string message, Texture2D picture, string title)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            byte[] PictureData = picture.EncodeToPNG();
            string encodedMedia = System.Convert.ToBase64String(PictureData);
            Teensy_MediaShare(message, encodedMedia);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.MediaShareBody = message;
            this.MediaShareTitle = title;
            this.PlayMediaShareWithTexture(picture);
        }
    }

    public void OpenUrl(string url)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_OpenURL(url);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.OpenUrl_Play(url);
        }
    }

    //In App Billing
    private void AddStoreItem(string storeitemid, bool isConsumeable)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The native side receives the consumable flag as "1" or "0".
            string isConsumeableval = "0";
            if (isConsumeable)
            {
                isConsumeableval = "1";
            }
            Teensy_AddStoreItem(storeitemid, isConsumeableval);
        }
    }

    /// <summary>
    /// Starts native store setup after Awake has queued the items. Called from Start.
    /// </summary>
    private void SetupInapps()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_SetupIApps();
        }
    }

    /// <summary>
    /// Android purchases send a fixed payload string together with the item id.
    /// </summary>
    public void BuyItemWithID(string itemID)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_BuyItemWithItemID(itemID);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.BuyItemFromPlayStore(itemID, "Teensy786");
        }
    }

    /// <summary>
    /// Resolves a product name through InappItems, and when several entries share a name the last
    /// one wins. An unknown name leaves itemsku empty, so nothing is bought.
    /// </summary>
    public void BuyItemWithName(string itemName)
    {
        string itemsku = string.Empty;
        for (int i = 0; i < InappItems.Length; i++)
        {
            if (InappItems[i].itemName == itemName)
            {
                itemsku = InappItems[i].itemSKU;
            }
        }
        if (itemsku != string.Empty)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Teensy_BuyItemWithItemID(itemsku);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                this.BuyItemFromPlayStore(itemsku, "Teensy786");
            }
        }
    }

    /// <summary>
    /// Restore is only requested on iOS. On Android the restore event is raised from
    /// onQueryInventoryFinished.
    /// </summary>
    public void RestorePurchases()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_RestorePurchases();
        }
    }

    //In App End


    /// <summary>
    /// Game Center Leaderboards and Achievement
    /// </summary>

    public void AuthenticateLocalPlayer()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_AuthenticateLocalPlayer();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.ConnectToPlayGameServices();
        }
    }

    /// <summary>
    /// Uses the running platform's leaderboard id. On iOS the score crosses as its decimal string,
    /// so 1500 becomes "1500".
    /// </summary>
    public void ReportScore(int score)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_ReportScore(this.iOSLeaderboardID, score.ToString());
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.SubmitScore_Play(this.AndroidLeaderboardID, score);
        }
    }

    public void ShowLeaderboards()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // iOS gets the scope as the enum member's name, "GKLEADERBOARDTIMESCOPEDEFAULT", not
            // its number 3.
            Teensy_ShowLeaderboards(this.iOSLeaderboardID, LEADERBOARDSCOPE.GKLEADERBOARDTIMESCOPEDEFAULT.ToString());
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.ShowLeaderboards_Play(this.AndroidLeaderboardID);
        }
    }

    public void ShowAchievements()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_ShowAchievements();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.ShowAchievements_Play();
        }
    }

    /// <summary>
    /// Only iOS can reset achievements. Elsewhere nothing happens.
    /// </summary>
    public void ResetAchievements()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Teensy_ResetAchievements();
        }
    }

    /// <summary>
    /// iOS gets the percentage as text plus "1" or "0" for notifyComplete. Android adds
    /// (int)percentCompleted steps, which truncates 99.9 to 99, and unlocks only when
    /// notifyComplete is true and the percentage is at least 100. Example: (100, id, true)
    /// increments by 100 and unlocks, while (100, id, false) only increments.
    /// </summary>
    public void SubmitAchievement(double percentCompleted,string identifier,bool notifyComplete)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            int notifyCompleteInt = 0;
            if (notifyComplete)
            {
                notifyCompleteInt = 1;
            }
            Teensy_SubmitAchievement(percentCompleted.ToString(), identifier, notifyCompleteInt.ToString());
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.IncrementAchievement_Play(identifier, (int)percentCompleted);
            if (notifyComplete && percentCompleted >= 100)
            {
                this.UnlockAchievement_Play(identifier);
            }
        }
    }

    /// <summary>
    /// Takes androidID on Android and iOSID on any other platform, and the last entry with a
    /// matching Name wins. With no match, identifier stays empty and nothing is sent. Otherwise
    /// submission follows the same steps as SubmitAchievement.
    /// </summary>
    public void SubmitAchievementWithName(double percentCompleted, string achievementName, bool notifyComplete)
    {
        string identifier = string.Empty;
        foreach (TeensyAchievement item in Achievements)
        {
            if (item.Name == achievementName)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    identifier = item.androidID;
                }
                else
                {
                    identifier = item.iOSID;
                }
            }
        }
        if (identifier != string.Empty)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                int notifyCompleteInt = 0;
                if (notifyComplete)
                {
                    notifyCompleteInt = 1;
                }
                Teensy_SubmitAchievement(percentCompleted.ToString(), identifier, notifyCompleteInt.ToString());
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                this.IncrementAchievement_Play(identifier, (int)percentCompleted);
                if (notifyComplete && percentCompleted >= 100)
                {
                    this.UnlockAchievement_Play(identifier);
                }
            }
        }
    }

    public void OnInAppSetupRequestFinished(string products)
    {
        // Only logs the product list it receives.
        Debug.Log("OnInAppSetupRequestFinished " + products);
    }

    public void OnInAppPurchaseRequestFinished(string itempurchased)
    {
        // Expects "sku|status", and only the exact text "true" counts as success: "coins|true"
        // raises (coins, true), while "coins|True" raises (coins, false). The reply must carry a
        // second field.
        string[] splitarray = itempurchased.Split('|');
        if (splitarray.Length > 0)
        {
            string itemsku = splitarray[0];
            string statusstring = splitarray[1];
            bool statusbool = false;
            if (statusstring == "true")
            {
                statusbool = true;
            }
            else
            {
                statusbool = false;
            }
            if (OnInAppPurchaseRequestFinishedEvent != null)
            {
                OnInAppPurchaseRequestFinishedEvent(itemsku, statusbool);
            }
        }
        Debug.Log("OnInAppPurchaseRequestFinished " + itempurchased);
    }

    public void OnRestorePurchasesRequestFinished(string itemspurchased)
    {
        // Each '|'-separated field becomes one sku in the raised array, so "a|b" gives ["a", "b"].
        string[] splitarray = itemspurchased.Split('|');
        if (OnRestorePurchasesRequestFinishedEvent != null)
        {
            OnRestorePurchasesRequestFinishedEvent(splitarray);
        }
    }

    public void onAuthenticateLocalPlayer(string playerdata)
    {
        // Only the first '|' field is kept, as PlayerID. Any later fields are ignored.
        string[] playerDataArray = playerdata.Split('|');
        if (playerDataArray.Length > 0)
        {
            this.PlayerID = playerDataArray[0];
            this.IsPlayerAuthenticated = true;
        }
    }

    /// <summary>
    /// Clears the authenticated flag and ignores the error text.
    /// </summary>
    public void onAuthenticationFailed(string error)
    {
        this.IsPlayerAuthenticated = false;
    }

    /// <summary>
    /// The achievement and score callbacks below accept their replies but take no action.
    /// </summary>
    public void onAchievementsLoaded(string achivementsarray)
    {
    }

    public void onAchievementsLoadedFailed()
    {

    }

    public void onScoreSubmittedEvent(string response)
    {
    }
    public void onScoreSubmittedFailed(string error)
    {
    }

    /// <summary>
    /// Cancel maps to index 0 and the other button to index 1. The response text is ignored in
    /// both.
    /// </summary>
    public void OnCancelAlert(string response)
    {
        if (OnNativeAlertButtonClicked != null)
        {
            OnNativeAlertButtonClicked(0);
        }
    }

    public void OnOtherBtnClickAlert(string response)
    {
        if (OnNativeAlertButtonClicked != null)
        {
            OnNativeAlertButtonClicked(1);
        }
    }

    /// <summary>
    /// Waits for the end of the frame so ReadPixels copies the fully rendered screen, then encodes
    /// the capture as PNG and then base64. RGB24 drops alpha.
    /// </summary>
    public IEnumerator ShareDataWithImage()
    {
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();

        string screenshotdata = System.Convert.ToBase64String(dataToSave);
    }

    /// <summary>
    /// Sends the auto-login choice as "1" or "0". Needs jo from the Android branch of Awake.
    /// </summary>
    public void InitializePlayGameServices(bool autologin)
    {
        string autologinval = "0";
        if (autologin)
        {
            autologinval = "1";
        }
        jo.Call("InitPlayGameServices", autologinval); //calling a function of android java class
    }

    public void ConnectToPlayGameServices()
    {
        jo.Call("SignInToPlayGameServices");
    }

    public void DisconnectPlayGameServices()
    {
        jo.Call("SignOutFromPlayGameServices");
    }


    public void SubmitScore_Play(string leaderboardID, int score)
    {

        // The score crosses to Java as a decimal string.
        jo.Call("SubmitScore", leaderboardID, score.ToString());
    }

    public void UnlockAchievement_Play(string achievementID)
    {

        jo.Call("UnlockAchievement", achievementID);
    }

    /// <summary>
    /// The step count crosses as a decimal string. SubmitAchievement passes the truncated
    /// percentage here.
    /// </summary>
    public void IncrementAchievement_Play(string achievementID, int incSteps)
    {

        jo.Call("IncrementAchievement", achievementID, incSteps.ToString());
    }

    public void ShowAchievements_Play()
    {
        jo.Call("ShowAchievements");
    }

    public void ShowLeaderboards_Play(string leaderboardID)
    {

        jo.Call("ShowLeaderboards", leaderboardID);
    }

    public void InitializeGooglePlayInappBilling(string publickey)
    {
        jo.Call("InitializeGooglePlayInappBilling", publickey);
    }

    /// <summary>
    /// payload is passed to Java unchanged, alongside the item id.
    /// </summary>
    public void BuyItemFromPlayStore(string itemid, string payload)
    {
        jo.Call("BuyItemFromStore", itemid, payload);
    }

    /// <summary>
    /// The flag crosses as "1" or "0". Awake calls this for each PlayStoreItem before billing
    /// initialization.
    /// </summary>
    public void setStoreItem(string itemid, bool isConsumeable)
    {
        string isConsumableVal = "0";
        if (isConsumeable)
        {
            isConsumableVal = "1";
        }
        jo.Call("setStoreItem", itemid, isConsumableVal);
    }

    /// <summary>
    /// Every value crosses to Java as a string: booleans as "1" or "0", seconds and messageid as
    /// decimal text, and icontexture as base64 of its PNG. There is no platform check, so this
    /// needs jo from Awake on Android.
    /// </summary>
    public void ScheduleNotification(string title, string msg, int seconds, int messageid, string smalliconname, bool vibration, bool showifAppisforground, Texture2D icontexture)
    {
        string vibrationVal = "0";
        string showifforeground = "0";
        if (vibration)
        {
            vibrationVal = "1";
        }
        if (showifAppisforground)
        {
            showifforeground = "1";
        }

        byte[] dataToSave = icontexture.EncodeToPNG();
        string iconString = System.Convert.ToBase64String(dataToSave);

        jo.Call("ScheduleNotification", title, msg, seconds.ToString(), messageid.ToString(), smalliconname, vibrationVal, showifforeground, iconString);
    }

    public void OpenUrl_Play(string url)
    {

        jo.Call("OpenUrl", url);
    }

    /// <summary>
    /// Shows a toast through the Java plugin, so it needs jo from Awake on Android.
    /// </summary>
    public void ShowToast(string msg)
    {
        jo.Call("ShowToast", msg);
    }


    /// <summary>
    /// Starts the capture coroutine, which reads MediaShareTitle and MediaShareBody. Those must be
    /// set first, as MediaShareWithText does.
    /// </summary>
    public void ShareHighScore()
    {
        StartCoroutine(ShareDataWithImage_Play());
    }

    /// <summary>
    /// Saves the texture as PNG under persistentDataPath with a name in the form yyyy-MM-dd-HHmmss,
    /// so two shares in the same second write the same file. On Android it then opens a share
    /// chooser for that file through a FileProvider whose authority is the package name plus
    /// ".fileprovider". The read-URI flag lets the receiving app open the file.
    /// </summary>
    public void PlayMediaShareWithTexture(Texture2D screenTexture)
    {
        string subject = this.MediaShareTitle;
        string msgbody = this.MediaShareBody;
        byte[] dataToSave = screenTexture.EncodeToPNG();
        string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            // The intent carries the file stream, the message body and the subject. The later
            // setType call replaces the earlier one, so the type sent is "image/jpeg".
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass fileProviderClass = new AndroidJavaClass("androidx.core.content.FileProvider");
            AndroidJavaObject uriObject = fileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, currentActivity.Call<string>("getPackageName") + ".fileprovider", new AndroidJavaObject("java.io.File", destination));
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), msgbody);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
            currentActivity.Call("startActivity", intentObject);
        }
    }

    /// <summary>
    /// Same share flow as PlayMediaShareWithTexture, except that it first waits for the end of the
    /// frame and captures the whole screen itself. The texture is destroyed right after PNG
    /// encoding, so only the bytes are kept.
    /// </summary>
    public IEnumerator ShareDataWithImage_Play()
    {
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        string subject = this.MediaShareTitle;
        string msgbody = this.MediaShareBody;
        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);

        string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass fileProviderClass = new AndroidJavaClass("androidx.core.content.FileProvider");
            AndroidJavaObject uriObject = fileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, currentActivity.Call<string>("getPackageName") + ".fileprovider", new AndroidJavaObject("java.io.File", destination));
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), msgbody);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
            currentActivity.Call("startActivity", intentObject);
        }
    }

    /// <summary>
    /// Parses "id|flag" and records the item only if its ItemID is new, then raises the restore
    /// event with that single id. A repeat report of the same id raises nothing.
    /// </summary>
    public void onQueryInventoryFinished(string response)
    {
        PlayStoreItem queried = new PlayStoreItem(response);
        if (!StoreInventoryItems.Exists(stored => stored.ItemID == queried.ItemID))
        {
            StoreInventoryItems.Add(queried);
            if (OnRestorePurchasesRequestFinishedEvent != null)
            {
                string[] purchasedItems = { queried.ItemID };
                OnRestorePurchasesRequestFinishedEvent(purchasedItems);
            }
        }
    }

    public void OnIabPurchaseFinished(string response)
    {
        // Expects "sku|result": a result of "0" means failure and any other text means success. On
        // success, a configured non-consumable item with that sku is added to StoreInventoryItems
        // once, while consumables and unknown skus are not recorded. The purchase event fires in
        // both cases.
        string[] splitarray = response.Split('|');
        string itemsku = splitarray[0];
        string purchasesuccess = splitarray[1];
        bool success = false;
        if (purchasesuccess == "0")
        {
            Debug.Log("Purchase Failed");
            success = false;
        }
        else
        {
            success = true;
            for (int i = 0; i < PlayStoreItems.Length; i++)
            {
                PlayStoreItem item = PlayStoreItems[i];
                if (item.ItemID == itemsku)
                {
                    if (!item.isConsumeable)
                    {
                        if (!StoreInventoryItems.Exists(stored => stored.ItemID == item.ItemID))
                        {
                            StoreInventoryItems.Add(new PlayStoreItem(response));
                        }
                    }
                    // Item ids are treated as unique, so the search stops at the first match.
                    break;
                }
            }
        }

        if (OnInAppPurchaseRequestFinishedEvent != null)
        {
            OnInAppPurchaseRequestFinishedEvent(itemsku, success);
        }
    }
}// End Class IxreLix


/// <summary>
/// Scope names sent to iOS as text. Only the DEFAULT member is used in this code.
/// </summary>
public enum LEADERBOARDSCOPE
{
    GKLEADERBOARDTIMESCOPETODAY = 0,
    GKLEADERBOARDTIMESCOPEWEEK = 1,
    GKLEADERBOARDTIMESCOPEALLTIME = 2,
    GKLEADERBOARDTIMESCOPEDEFAULT = 3,
}
