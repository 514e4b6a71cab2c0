/*
 * Sets up the game scene from saved settings. Awake turns on the character at list position
 * SelectedCharacter minus one, so a value of 1 picks the first entry. Start logs the screen and
 * shows the tutorial when TutorialOn is 1, also setting the shared flag that PlayerManager reads
 * on touch. It then applies MuteOn: 0.15 music and full effects when sound is on, and silence on
 * both otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelector : MonoBehaviour {
	
	GoogleAnalyticsV3 googleAnalytics;
	public List<GameObject> Characters=new List<GameObject>();
	public GameObject Tutorial;

	void Awake()
	{
		Characters[PlayerPrefs.GetInt("SelectedCharacter")-1].SetActive(true);
	}
	// Use this for initialization
	void Start () {
	googleAnalytics = GameObject.FindGameObjectWithTag("google").GetComponent<GoogleAnalyticsV3>();
        LogScreen ("Game Play Screen");

		if(PlayerPrefs.GetInt("TutorialOn")==1)
		{
			SharedData.Instance.tutorailOn=true;
			Tutorial.SetActive(true);
		}
		else
		{
			Tutorial.SetActive(false);
		}

		if(PlayerPrefs.GetInt("MuteOn")==0)
		{
			AudioManager.Instance.BGM.volume=0.15f;						//	if sound is On , play music
			AudioManager.Instance.MyAudioSource.volume=1f;
		}
		else{
			AudioManager.Instance.BGM.volume=0f;
			AudioManager.Instance.MyAudioSource.volume=0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LogScreen(string screenName)
    {
        googleAnalytics.LogScreen(
         new AppViewHitBuilder()
          .SetScreenName(screenName));
    }
    public void LogEvent(string eventName)
    {
        googleAnalytics.LogEvent(
           new EventHitBuilder()
              .SetEventCategory("General Events")
              .SetEventAction(eventName));
    }
}
