/*
 * Makes a pickup coin bob endlessly, moving up and then down one unit in 0.6 s tweens, with each
 * tween's oncomplete starting the other. When a Player-tagged collider enters its trigger, the
 * coin plays a sound, adds one to CoinsCount in PlayerPrefs, spawns a floating label and destroys
 * itself.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {

	public GameObject CoinLabelPrefab;

	// Use this for initialization
	void Start () {
		MoveUp ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	void MoveUp()
	{
		iTween.MoveBy (gameObject, iTween.Hash
		               ("amount", new Vector3 (0, 1, 0), 
		 				 "time",  0.6f,
		 				"easetype", iTween.EaseType.easeInOutSine,
		               	"oncomplete" , "MoveDown",
		               	"oncompletetarget" , gameObject));
	}
	
	void MoveDown()
	{
		iTween.MoveBy (gameObject, iTween.Hash
		               ("amount", new Vector3 (0, -1, 0), 
		 				 "time",  0.6f,
		 				"easetype", iTween.EaseType.easeInOutSine,
		               	"oncomplete" , "MoveUp",
		               	"oncompletetarget" , gameObject));
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag ("Player")) {
			PersistentHumbleSingleton<AudioManager>.Instance.PlayCoinPickUp ();
			PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt ("CoinsCount") + 1);
			
			// Places the label one unit above the coin, at z -0.5.
			Instantiate(CoinLabelPrefab, new Vector3(transform.position.x, transform.position.y + 1, -0.5f), Quaternion.identity);
			
			Destroy (gameObject);
		}
		
	}
}
