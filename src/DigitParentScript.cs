using UnityEngine;

/// <summary>
/// Keeps this object at the x/y offset from CameraParent captured in Start. Its own z is left
/// unchanged.
/// </summary>
public class DigitParentScript : MonoBehaviour {

	public Transform CameraParent;

	Vector2 PosDiff;
	// Use this for initialization
	void Start () {
	
		PosDiff = CameraParent.position - transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		// Example: camera at (5,2) and offset (3,1) place this object at (2,1).
		transform.position = new Vector3 (CameraParent.position.x - PosDiff.x, CameraParent.position.y - PosDiff.y, transform.position.z);
	}
}
