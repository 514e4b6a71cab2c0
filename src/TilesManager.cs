/*
 * Builds a staircase of tiles that runs down and to the left, and parents each tile to this
 * object. Start places a first tile at previousTile's position and then 20 more, and createTile
 * appends one more on each call. Every step advances one to three slots and records them in
 * SharedData.TilesArray as 0 for each skipped slot and 1 for the tile, so that list mirrors the
 * path slot by slot. sortingOrder grows by the same count, so later tiles draw above earlier ones.
 */
using UnityEngine;

public class TilesManager : MonoBehaviour {

	public GameObject TilePrefab;
	public GameObject previousTile;
	public GameObject coinPrefab;
	private GameObject tempTile;
	/// <summary>
	/// Counts slots rather than tiles, so each branch advances it by its step size.
	/// </summary>
	private int sortingOrder = 1;
	private int TileNum = 1;
	/// <summary>
	/// One slot is 1.5 left and 0.75 down. Both values are set in Start, so createTile relies on
	/// Start having run.
	/// </summary>
	private float xDiff;
	private float yDiff;
	private float screenHeight;
	private float screenWidth;
	private int tempRand;
    private Vector3 startingPos;
    public bool tilesMoveing;
    void Awake()
    {

    }
	void Start () {
		Application.targetFrameRate = 60;
		tilesMoveing = false;
		xDiff= 1.5f;
		yDiff= 0.75f;

		tempRand = 0;
		sortingOrder = 1;
		TileNum=1;
		tempTile = Instantiate(TilePrefab, new Vector3(previousTile.transform.position.x,previousTile.transform.position.y,0.0f), Quaternion.identity);
			tempTile.transform.SetParent(this.gameObject.transform);



		tempTile.name="Tile_"+TileNum;
			TileNum++;
			previousTile = tempTile;
			SharedData.TilesArray.Add (1);
		// The first two steps are forced to one slot (tempRand 10). After that, Random.Range(0,60)
		// gives 0 to 59, so 0 to 20 means one slot (21 in 60), 21 to 40 two slots (20 in 60) and
		// 41 to 59 three slots (19 in 60). Example: a three-slot step adds 0, 0, 1 and moves 4.5
		// left and 2.25 down.
		for(int i=1;i<=20;i++)
		{
			if(i<3)
			{
				tempRand = 10;
			}else
				tempRand = Random.Range(0,60);

			if(tempRand <= 20)
            {
				SharedData.TilesArray.Add (1);
				sortingOrder++;
					tempTile = Instantiate(TilePrefab, new Vector3(previousTile.transform.position.x - (1*xDiff),previousTile.transform.position.y - (1*yDiff),previousTile.transform.position.z), Quaternion.identity);

	

			}
			else if(tempRand <= 40)
			{
				SharedData.TilesArray.Add (0);
				SharedData.TilesArray.Add (1);
				sortingOrder+=2;
					tempTile.transform.SetParent(this.gameObject.transform);


					tempTile = Instantiate(TilePrefab, new Vector3(previousTile.transform.position.x - (2*xDiff),previousTile.transform.position.y - (2*yDiff),previousTile.transform.position.z), Quaternion.identity);


				

			}else 
			{
				SharedData.TilesArray.Add (0);
				SharedData.TilesArray.Add (0);
				SharedData.TilesArray.Add (1);
				sortingOrder+=3;
					tempTile = Instantiate(TilePrefab, new Vector3(previousTile.transform.position.x - (3*xDiff),previousTile.transform.position.y - (3*yDiff),previousTile.transform.position.z), Quaternion.identity);

			}

			// Random.Range(0,100) gives 0 to 99, so about 10 in 100 new tiles get a coin 1.64
			// units above them. Coins are not parented to this object.
			if(Random.Range(0,100)<10)
			{
				Instantiate(coinPrefab, new Vector3(tempTile.transform.position.x,tempTile.transform.position.y+1.64f,tempTile.transform.position.z), Quaternion.identity);

			}
			tempTile.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
				tempTile.transform.SetParent(this.gameObject.transform);


			tempTile.name="Tile_"+TileNum;
				TileNum++;
				previousTile = tempTile;
		}
        
	}
	
	void Update () {
	}
	/// <summary>
	/// Appends one tile after previousTile with the same odds, offsets and bookkeeping as Start's
	/// loop, but without the forced single-slot steps.
	/// </summary>
	public void createTile()
	{
		tempRand = Random.Range(0,60);
		if(tempRand <= 20)
		{
			SharedData.TilesArray.Add (1);
			sortingOrder++;
			tempTile = Instantiate(TilePrefab, new Vector3(previousTile.transform.position.x - (1*xDiff),previousTile.transform.position.y - (1*yDiff),previousTile.transform.position.z), Quaternion.identity);
		}
		
		
		
		else if(tempRand <= 40)
		{
			SharedData.TilesArray.Add (0);
			SharedData.TilesArray.Add (1);
			sortingOrder+=2;
			tempTile = Instantiate(TilePrefab, new Vector3(previousTile.transform.position.x - (2*xDiff),previousTile.transform.position.y - (2*yDiff),previousTile.transform.position.z), Quaternion.identity);
		}else 
		{
			SharedData.TilesArray.Add (0);
			SharedData.TilesArray.Add (0);
			SharedData.TilesArray.Add (1);
			sortingOrder+=3;
			tempTile = Instantiate(TilePrefab, new Vector3(previousTile.transform.position.x - (3*xDiff),previousTile.transform.position.y - (3*yDiff),previousTile.transform.position.z), Quaternion.identity);
		}
		
		if(Random.Range(0,100)<10)
		{
			Instantiate(coinPrefab, new Vector3(tempTile.transform.position.x,tempTile.transform.position.y+1.64f,tempTile.transform.position.z), Quaternion.identity);
		}
		tempTile.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
		tempTile.transform.SetParent(this.gameObject.transform);
		tempTile.name="Tile_"+TileNum;
		TileNum++;
		previousTile = tempTile;
	}
}
