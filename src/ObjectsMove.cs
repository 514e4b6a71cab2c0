/*
 * Moves its object diagonally each frame by the shared xFactor and yFactor, starting 2 seconds
 * after Start. It destroys the object once it is more than 15 units from the main camera, measured
 * in x and y only.
 */
using UnityEngine;

public class ObjectsMove : MonoBehaviour {

	bool canMove;

	// Use this for initialization
	void Start () {
		canMove=false;
		Invoke("StartMoving",2f);
	
	}
	
	// Update is called once per frame
	void Update () {
	if(canMove)
		{
		transform.position=new Vector3(transform.position.x+SharedData.Instance.xFactor,transform.position.y+SharedData.Instance.yFactor,transform.position.z);
		}
		if(Vector2.Distance(transform.position,Camera.main.transform.position)>15)
	{
		Object.Destroy(gameObject);
	}
	}

	void StartMoving()
	{
		canMove=true;
	}
}
