/*
 * Holds the shared round state: the saved coin total, coins and distance for this round, the
 * mobile input value, the lane limits and the road speed. Road speed is negative, meaning motion
 * toward -z, and other scripts read it every frame. A failed round stops coin gains, pins the
 * speed and saves the total once.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	
	bool isGameFail = false;
	
	bool hasSavedCoin = false;
	
	int myCoinNum;
	
	int myCoin_SingleRound = 0;
	
	int distanceSingleRound = 0;
	
	const float RoadSpeedMAX = -80f;
	const float RoadSpeedMIN = -12f;
	
	float RoadSpeed = -15f;
	
	float RoadSpeedAccelerate = - 0.05f;
	
	const float leftLine = -6f;
	const float rightLine = 6.8f;
	
	float mobileInputSp = 0.0f;

	// Use this for initialization
	void Start () {
		// A missing key reads as 0.
		myCoinNum = PlayerPrefs.GetInt("PlayerCoin");
	}
	
	//coin
	public int GetCoinNum()
	{
		return myCoinNum;
	}
	
	//mobile control-->
	public float GetMobileInputSp()
	{
		return mobileInputSp;
	}
	
	public void SetMobileInputSp(float n)
	{
		mobileInputSp = n;
	}
	//<--mobile control
	
	//distance
	public void SetDistanceSingleRound(int n)
	{
		distanceSingleRound = n;
	}
	
	public int GetDistanceSingleRound()
	{
		return distanceSingleRound;
	}
	
	//Single round coin
	public int GetCoinSingleRound()
	{
		return myCoin_SingleRound;
	}
	
	//total coin
	public void AddCoin(int n)
	{
		if (isGameFail) {
			return;
		}
		
		myCoinNum += n;
		myCoin_SingleRound += n;
	}
	
	public void SetGameFail()
	{
		isGameFail = true;
	}
	
	public bool CheckIfGameFail()
	{
		return isGameFail;
	}
	
	public float GetRoadSpeed()
	{
		return RoadSpeed;
	}

	public float GetLeftLine()
	{
		return leftLine;
	}
	
	public float GetRightLine()
	{
		return rightLine;
	}
	
	public void DoDecreaseRoadSpeed(float n)
	{
		RoadSpeed += n;
		// Slowing is capped at a magnitude of 12, so -12.5 plus 1 gives -12.
		if(RoadSpeed > RoadSpeedMIN)
		{
			RoadSpeed = RoadSpeedMIN;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GlobalData.isGAME_PAUSE)
		{
			return;
		}
		
		// Grows the speed's magnitude by 0.05 per unpaused frame, up to 80. From -15 that takes
		// 1300 frames.
		RoadSpeed += RoadSpeedAccelerate;
		if (RoadSpeed < RoadSpeedMAX)
		{
			RoadSpeed = RoadSpeedMAX;
		}
		
		if (isGameFail)
		{
			RoadSpeed = RoadSpeedMIN;
			
			if (!hasSavedCoin)
			{
				PlayerPrefs.SetInt("PlayerCoin",myCoinNum);
				hasSavedCoin = true;
			}
		}
	}
}
