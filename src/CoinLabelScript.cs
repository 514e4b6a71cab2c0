/*
 * Animates a floating label that rises one unit while fading to fully transparent over one second,
 * then destroys its own GameObject when the move tween completes.
 */
using UnityEngine;

public class CoinLabelScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		MoveUp ();
		FadeUp ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FadeUp()
	{
		iTween.FadeTo (gameObject, 0f, 1);
	}
	
	void MoveUp()
	{
		iTween.MoveBy (gameObject, iTween.Hash
		               ("amount", new Vector3 (0, 1, 0), 
		 				 "time",  1,
		 				"easetype", iTween.EaseType.easeInOutSine,
		               	"oncomplete" , "DestroyItsef",
		               	"oncompletetarget" , gameObject));
	}
	
	/// <summary>
	/// Invoked by name through the tween's oncomplete, so renaming it breaks the self-destruct.
	/// </summary>
	public void DestroyItsef()
	{
		Destroy (gameObject);
	}
}
