/*
 * Animates a tile when the player lands on it. goDown plays the jump sound and, on the first call
 * only, switches to the green sprite and moves the tile down 0.2 units. iTween's oncomplete then
 * calls goUp to raise it back, and finally ChangeSprite shows the brown sprite. Both durations are
 * divided by the shared speed, so at speed 3 they take about 0.083 and 0.117 seconds. Tiles
 * destroy themselves once they are more than 15 units to the right of the camera.
 */
using UnityEngine;

public class Tile : MonoBehaviour {

	public Sprite GreenTile,BrownTile;
	bool WentDown;
	// Use this for initialization
	void Start () {
		WentDown=false;

	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x-Camera.main.transform.position.x>15)
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
	}

	public void goDown()
	{
		
		AudioManager.Instance.PlayJumpSound();
		if(!WentDown)
		{
			WentDown=true;
			gameObject.GetComponent<SpriteRenderer>().sprite=GreenTile;
			iTween. MoveBy(gameObject,iTween.Hash("amount",new Vector3(0,-0.2f,0),
				"time",0.25f/SharedData.Instance.speed,
				"easetype",iTween.EaseType.easeInOutCirc,
				"oncomplete","goUp",
				"oncompletetarget",gameObject));
		}
	}

	void goUp()
	{
		iTween. MoveBy(gameObject,iTween.Hash("amount",new Vector3(0,0.2f,0),
			"time",0.35f/SharedData.Instance.speed,
			"easetype",iTween.EaseType.easeInOutCirc,
			"oncomplete","ChangeSprite",
			"oncompletetarget",gameObject));
	}

	void ChangeSprite()
	{
		gameObject.GetComponent<SpriteRenderer>().sprite=BrownTile;

	}
}
