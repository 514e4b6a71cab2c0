/*
 * Plays sound effects as one-shots on the shared MyAudioSource and loops the background clip on
 * the separate BGM source, so effects never cut off the music.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : PersistentHumbleSingleton<AudioManager> {

	public AudioClip ButtonClick;
	public AudioClip GameOverSound;
	public AudioClip BGSound;
	public AudioClip CoinSound;
	public AudioClip JumpSound;
	public AudioClip ChickenSound;
	public AudioSource MyAudioSource;
	public AudioSource BGM;

	public List<AudioClip> SoundArr = new  List<AudioClip>();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayButtonClicked()
	{
		MyAudioSource.PlayOneShot(ButtonClick);
	}

	public void playTapSound()
	{
	}

	public void playGameOver()
	{
		MyAudioSource.PlayOneShot(GameOverSound);
	}

	public void PlayCoinPickUp()
	{
		MyAudioSource.PlayOneShot(CoinSound);
	}

	public void PlayJumpSound()
	{
		MyAudioSource.PlayOneShot(JumpSound);
	}

	public void playAnimalSound()
	{
		// Characters are numbered from 1, so a saved value of 1 plays SoundArr[0]; an unset key
		// reads as 0, giving index -1, which throws.
		MyAudioSource.PlayOneShot(SoundArr[PlayerPrefs.GetInt("SelectedCharacter") - 1]);
	}

	public void playBGM()
	{
		BGM.clip = BGSound;
		BGM.Play();
		BGM.loop = true;
	}


}
