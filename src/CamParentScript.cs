/*
 * Leapfrogs two background pieces in each of a lower and an upper layer as this object moves left.
 * Each time its x passes another 100 units negative, the trailing piece of each pair is moved
 * ahead of the other by a fixed diagonal offset and drawn on top.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamParentScript : MonoBehaviour {


	public GameObject LowerBG1;
	public GameObject LowerBG2;
	public GameObject UpperBG1;
	public GameObject UpperBG2;

	SpriteRenderer LowerBG1Spr;
	SpriteRenderer LowerBG2Spr;
	SpriteRenderer UpperBG1Spr;
	SpriteRenderer UpperBG2Spr;

	/// <summary>
	/// Counts completed swaps plus one and scales the next x threshold.
	/// </summary>
	int SwapCount;// 1

	/// <summary>
	/// Subtracted from the other piece's position, so the moved piece lands lower-left of it.
	/// </summary>
	float LowerxPosDiff;
	float LoweryPosDiff;
	float UpperxPosDiff;
	float UppperyPosDiff;


	// Use this for initialization
	void Start () {
		LowerxPosDiff = 87.57f;
		LoweryPosDiff = 44.08f;
		UpperxPosDiff = 87.57f;
		UppperyPosDiff = 44.08f;

		SwapCount = 1;
		LowerBG1Spr = LowerBG1.GetComponent<SpriteRenderer>();
		LowerBG2Spr = LowerBG2.GetComponent<SpriteRenderer>();
		UpperBG1Spr = UpperBG1.GetComponent<SpriteRenderer>();
		UpperBG2Spr = UpperBG2.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {

		// Thresholds are -100, -200, -300 and so on, and SwapCount rises once per swap, so each
		// frame does at most one swap.
		if (transform.position.x < -100 * SwapCount) {
			

			// Odd counts move piece 1 and even counts move piece 2, so the pieces alternate,
			// starting with piece 1 at count 1.
			if (SwapCount % 2 == 0) {
				LowerBG2.transform.position = new Vector3 (LowerBG1.transform.position.x - LowerxPosDiff,
														   LowerBG1.transform.position.y - LoweryPosDiff,
														   LowerBG1.transform.position.z);
				LowerBG1Spr.sortingOrder = 0;
				LowerBG2Spr.sortingOrder = 1;

				UpperBG2.transform.position = new Vector3 (UpperBG1.transform.position.x - UpperxPosDiff,
														   UpperBG1.transform.position.y - UppperyPosDiff,
														   UpperBG1.transform.position.z);
				UpperBG1Spr.sortingOrder = 0;
				UpperBG2Spr.sortingOrder = 1;
			} else {
				LowerBG1.transform.position = new Vector3 (LowerBG2.transform.position.x - LowerxPosDiff,
														   LowerBG2.transform.position.y - LoweryPosDiff,
														   LowerBG2.transform.position.z);
				LowerBG1Spr.sortingOrder = 1;
				LowerBG2Spr.sortingOrder = 0;

				UpperBG1.transform.position = new Vector3 (UpperBG2.transform.position.x - UpperxPosDiff,
														   UpperBG2.transform.position.y - UppperyPosDiff,
														   UpperBG2.transform.position.z);
				UpperBG1Spr.sortingOrder = 1;
				UpperBG2Spr.sortingOrder = 0;
			}
			SwapCount++;
		}



	}
}
