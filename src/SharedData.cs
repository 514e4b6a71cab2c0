/*
 * Holds run state shared through the singleton Instance: score, count of solid tiles reached, hop
 * speed starting at 3, per-frame drift factors and the tutorial flag. The tile layout list and the
 * current tile object are static.
 */
using UnityEngine;
using System.Collections.Generic;

public class SharedData : PersistentHumbleSingleton<SharedData> {

	public int Score;
	public int CurrTile=1;
	public float speed=3f;
	public static List<int> TilesArray=new List<int>();
	public static GameObject CurrTileObject;

	public float xFactor,yFactor;

	public bool tutorailOn;
	// Use this for initialization
	void Start () {
		CurrTileObject=GameObject.Find("Tile_1");
		tutorailOn=false;
		Score=0;
		xFactor=0.0154f;
		yFactor=0.0077f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
