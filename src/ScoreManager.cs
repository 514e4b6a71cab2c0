/*
 * Adds points to the shared score and draws it with one sprite per digit object. It also raises
 * the shared hop speed and submits score achievements through IxreLix.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
	
	public GameObject[] DigitsArr;
	int digitCount =1,remainingScore;
	
	public Sprite S0,S1,S2,S3,S4,S5,S6,S7,S8,S9;
	// Use this for initialization
	void Start () {
		digitCount=1;
		SharedData.Instance.Score=0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ScorePlus(int points)
	{
		SharedData.Instance.Score+=points;
		// The check uses the score after adding, and only exact multiples of 5 count, so a 2-point
		// tap can skip one (4 to 6). Speed grows by 0.1 while it is below 3.75.
		if(SharedData.Instance.Score%5==0 && SharedData.Instance.speed<3.75)
		{
			SharedData.Instance.speed+=0.1f;
		}
		// The second and third digit objects are turned on the first time the score reaches 10 and
		// 100. Only three digits are shown.
		if(SharedData.Instance.Score>=10 && digitCount<2)
		{
			digitCount=2;
			DigitsArr[1].SetActive(true);
		}
		if(SharedData.Instance.Score>=100 && digitCount<3)
		{
			digitCount=3;
			DigitsArr[2].SetActive(true);
		}

		
		remainingScore=SharedData.Instance.Score;
		
		// Digits are filled from last to first. For example, a score of 123 sets DigitsArr[2] to
		// 3, DigitsArr[1] to 2 and DigitsArr[0] to 1.
		for(int i=digitCount;i>0;i--)
		{
			DigitsArr[i-1].GetComponent<SpriteRenderer>().sprite=getSpr(remainingScore%10);
			remainingScore=remainingScore/10;

		}
		// These submissions repeat on every scoring call once the score is above the threshold,
		// not just the first time.
		if(SharedData.Instance.Score>20)
		{
			IxreLix.getInstance.SubmitAchievementWithName(100,"Score20points",true);
		}

		if(SharedData.Instance.Score>50)
		{
			IxreLix.getInstance.SubmitAchievementWithName(100,"Score50points",true);
		}

		if(SharedData.Instance.Score>100)
		{
			IxreLix.getInstance.SubmitAchievementWithName(100,"Score100points",true);
		}



	}

	Sprite getSpr(int digit)
	{
		
		if(digit==0)
			return S0;
		if(digit==1)
			return S1;
		if(digit==2)
			return S2;
		if(digit==3)
			return S3;
		if(digit==4)
			return S4;
		if(digit==5)
			return S5;
		if(digit==6)
			return S6;
		if(digit==7)
			return S7;
		if(digit==8)
			return S8;
		if(digit==9)
			return S9;
		
		// Any value outside 0 to 9 falls back to the zero sprite.
		return S0;
	}


}
