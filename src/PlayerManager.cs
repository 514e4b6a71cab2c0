/*
 * Runs the player's hops along a diagonal row of tiles. StartMoving starts PlayerJump, a coroutine
 * that arcs the player to the next grid point relative to its start position. It then asks
 * TilesManager for a new tile and checks SharedData.TilesArray at the landing index. A 1 presses
 * that tile down and starts the next hop; anything else turns on gravity so the player falls until
 * a Ground trigger calls GameOver. A touch calls SingleTap, which is accepted only late in a hop
 * heading over a 0 entry; a tap at any other time ends the game. LateUpdate keeps the camera
 * parent over the tile below the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PlayerManager : MonoBehaviour {

	/// <summary>
	/// Reset to 2 on every solid landing. Each accepted tap uses one, so at most two taps are
	/// accepted between landings.
	/// </summary>
	int tapRemaining;
	public int tileNum;
	Rigidbody2D playerBody;
	public bool isGameActive;
	public float playerSpeed;
	TilesManager tileManagerScript;
	float xDiff,yDiff;
	float givenTime=0.25f;
	public float hopHeight=1f;
	float elapsedTime;
	bool IsGameOver;
	Vector3 startPos, newPos;
	bool canJump;
	Vector3 InitialPos;
	RaycastHit2D hit;

	GameObject  ColliderObject,TutorialObj;
	ScoreManager scoreScript;
	public GameObject CamParent;


	void  OnAwake()
	{

	}

	void Start()
	{
		TutorialObj =GameObject.Find("Tutorial");
		ColliderObject=GameObject.Find("MyCollider");
		scoreScript=GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		tileManagerScript=GameObject.Find("Tiles Parent").GetComponent<TilesManager>();

		playerBody=gameObject.GetComponent<Rigidbody2D>();
		xDiff=1.5f;
		yDiff=0.75f;
		hopHeight=0.75f;
		tileNum=0;
		InitialPos=transform.position;
		canJump=false;
		SharedData.Instance.CurrTile=1;
		isGameActive=false;
		IsGameOver=false;
		tapRemaining=2;
		playerSpeed=2f;
		// Without the tutorial, the first hop starts 2 seconds after Start. With it, Update waits
		// for the first touch, hides the tutorial and then sets the same 2-second delay.
		if(!SharedData.Instance.tutorailOn)
			Invoke("StartMoving", 2f);
		ColliderObject.transform.position=new Vector3(transform.position.x,transform.position.y,ColliderObject.transform.position.z);

	}


	void LateUpdate()
	{

		if(!IsGameOver)
		{
			// Casts straight down from the player. Only a hit tagged Tile moves the camera parent
			// to the hit point, keeping the parent's own z.
			hit = Physics2D.Raycast(transform.position, -Vector3.up);
			if(hit.collider !=null)
			{
				if(hit.collider.CompareTag("Tile"))
					CamParent.transform.position=new Vector3(hit.point.x,hit.point.y,CamParent.transform.position.z);
			}
		}
	
	}

	// Update is called once per frame
	void Update () {

		if(Input.touchCount>0)
		{
			// Only the Began phase of the first touch counts, so holding a finger down gives one
			// tap.
			if(Input.GetTouch(0).phase==TouchPhase.Began)
			{
				if(SharedData.Instance.tutorailOn==true)
				{
					TutorialObj.SetActive(false);
					SharedData.Instance.tutorailOn=false;
					Invoke("StartMoving", 2f);
				}
				else
					SingleTap();
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.CompareTag("Ground"))
		{
			GameOver();
		}
	}

	void GameOver()
	{
	

		AudioManager.Instance.playGameOver();
		// The high score is reported and saved only when the new score is strictly greater than
		// the stored one.
		if(SharedData.Instance.Score>PlayerPrefs.GetInt("HighScore"))
		{
			
			   IxreLix.getInstance.ReportScore(SharedData.Instance.Score);
        PlayerPrefs.SetInt("HighScore",SharedData.Instance.Score);
		}
		StopAllCoroutines();
		// Clears the static tile list for the next run, freezes the body, starts the fade
		// animation, counts the game and loads GameOverScene after 1 second.
		SharedData.TilesArray.Clear();
		playerBody.isKinematic=true;
		gameObject.GetComponent<Animator>().SetBool("shouldFadeNow",true);
		PlayerPrefs.SetInt("GameCount",PlayerPrefs.GetInt("GameCount")+1);

		IsGameOver=true;
		Invoke("loadGameOverScene",1f);
	}

	IEnumerator PlayerJump()
	{
	
		playerBody.gravityScale=0f;
		tileNum++;

		gameObject.GetComponent<SpriteRenderer>().sortingOrder=tileNum+3;
		elapsedTime=0;
		startPos=transform.position;

		givenTime=1f;
	
		// The target is measured from InitialPos rather than the current position, so the grid
		// does not drift. For example, with xDiff 1.5 and yDiff 0.75, tileNum 3 lands at
		// InitialPos plus (-4.5, -2.25).
		newPos=new Vector3(InitialPos.x-xDiff*tileNum,InitialPos.y-yDiff*tileNum,InitialPos.z);
		canJump=false;
		while(elapsedTime<givenTime)
		{
			// With givenTime 1, the arc sin(pi*t)*hopHeight is 0 at t=0 and t=1 and peaks at 0.75
			// at t=0.5. Time advances by deltaTime*speed, so at speed 3 a hop lasts about a third
			// of a second.
			float height =Mathf.Sin(Mathf.PI * elapsedTime) * hopHeight;
			transform.position=Vector3.Lerp(startPos,newPos,elapsedTime/givenTime)+Vector3.up*height;
			elapsedTime+=Time.deltaTime*SharedData.Instance.speed;
			// Taps are allowed only in the second half of a hop whose target entry is 0.
			if(elapsedTime>0.5f&&!canJump&&SharedData.TilesArray[tileNum]==0)
			{
				canJump=true;
			}
			yield return null;
		}
		tileManagerScript.createTile();
		// A 1 entry is a solid landing. The player snaps to the exact grid point, taps reset,
		// CurrTile advances, "Tile_"+CurrTile is found and pressed down, the collider moves under
		// the player, and the next hop starts.
		if(SharedData.TilesArray[tileNum]==1)
		{
			transform.position=new Vector3(InitialPos.x-xDiff*tileNum,
				InitialPos.y-yDiff*tileNum,
				InitialPos.z);

			tapRemaining=2;
			SharedData.Instance.CurrTile++;
			SharedData.CurrTileObject=GameObject.Find("Tile_"+SharedData.Instance.CurrTile);
			ColliderObject.transform.position=new Vector3(transform.position.x,transform.position.y,ColliderObject.transform.position.z);

			SharedData.CurrTileObject.GetComponent<Tile>().goDown();
			StartCoroutine(PlayerJump());
		}
		else
		{
			// Over a gap, the player drops one sorting layer and gets gravity 10. IsGameOver
			// blocks taps and camera following, and OnTriggerEnter2D with Ground then calls
			// GameOver.
			SpriteRenderer sr= gameObject.GetComponent<SpriteRenderer>();
			sr.sortingOrder=sr.sortingOrder-1;
			playerBody.gravityScale=10f;	
			IsGameOver=true;
		}
	}

	IEnumerator PlayerDoubleJump()
	{
		
		playerBody.gravityScale=0f;
		tileNum++;
		tileNum++;
		
		gameObject.GetComponent<SpriteRenderer>().sortingOrder=tileNum+3;
		elapsedTime=0;
		startPos=transform.position;
		
		givenTime=1f;
		newPos=new Vector3(InitialPos.x-xDiff*tileNum,InitialPos.y-yDiff*tileNum,InitialPos.z);
		
		canJump=false;
		while(elapsedTime<givenTime)
		{
			float height =Mathf.Sin(Mathf.PI * elapsedTime) * hopHeight;
			transform.position=Vector3.Lerp(startPos,newPos,elapsedTime/givenTime)+Vector3.up*height*1f;
			elapsedTime+=Time.deltaTime*SharedData.Instance.speed;
			if(elapsedTime>1f&&!canJump&&SharedData.TilesArray[tileNum]==0)
			{
				canJump=true;
			}
			yield return null;
		}
		tileManagerScript.createTile();
		if(SharedData.TilesArray[tileNum]==1)
		{

			transform.position=new Vector3(InitialPos.x-xDiff*tileNum,
				InitialPos.y-yDiff*tileNum,
				InitialPos.z);
			tapRemaining=2;
			
			
			// CurrTile counts only solid tiles: one for the landing, plus one more if the skipped
			// index is also 1. For example, if entries 5 and 6 are both 1, it rises by 2.
			SharedData.Instance.CurrTile++;
			// If second block is Gold then add it in Tile Number For Updation purpose
			if(SharedData.TilesArray[tileNum-1]==1)
			{
				SharedData.Instance.CurrTile++;
			}
			SharedData.CurrTileObject=GameObject.Find("Tile_"+SharedData.Instance.CurrTile);
			ColliderObject.transform.position=new Vector3(transform.position.x,transform.position.y,ColliderObject.transform.position.z);
			SharedData.CurrTileObject.GetComponent<Tile>().goDown();
			StopCoroutine("");
			StartCoroutine(PlayerJump());
		}
		else
		{
			SpriteRenderer sr= gameObject.GetComponent<SpriteRenderer>();
			sr.sortingOrder=sr.sortingOrder-1;
			playerBody.gravityScale=10f;	
			IsGameOver=true;
		}
	}

	void StartMoving()
	{
		isGameActive=true;
		StartCoroutine(PlayerJump());
	}

	void StopMoving()
	{
		StopAllCoroutines();
	
	}

	void loadGameOverScene()
	{
		SceneManager.LoadScene("GameOverScene",LoadSceneMode.Single);
	}

	public void SingleTap()
	{
		// A tap is ignored after the game is over, before the first hop, or once both taps are
		// used. An allowed tap outside the canJump window ends the game.
		if(!IsGameOver)
		if(tapRemaining>0&&isGameActive==true)
		{
			if(canJump==true)
			{
				// Stops the current hop in mid-air and starts a new one from the present position
				// to the next index, adding 1 point.
				tapRemaining--;
				scoreScript.ScorePlus(1);
				StopMoving();
				StartMoving();
				
			}
			else
			{
				GameOver();
			}
		}
	}
	
	public void ForceTap()
	{
		if(!IsGameOver)
		if(tapRemaining>0 && isGameActive==true)
		{
			if(canJump==true)
			{
				tapRemaining--;
				// Scores 2 points and replaces the current hop with PlayerDoubleJump, which aims
				// two indices ahead.
				scoreScript.ScorePlus(2);
				
				StopMoving();
				isGameActive=true;
				StartCoroutine(PlayerDoubleJump());
			}
			else
			{
				GameOver();
			}
		}
	}
}
