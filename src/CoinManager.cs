/*
 * Runs the coin respawn cycle. Update counts unpaused frames while the round is live, and every
 * countRespawnCoinMAX+1 frames it tries to place all four coins together in one of three lanes. It
 * needs GameData on the same GameObject and a CoinBehavior on each coin, both fetched in Start.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {
	
	public GameObject Coin1;
	
	public GameObject Coin2;
	
	public GameObject Coin3;
	
	public GameObject Coin4;
	
	CoinBehavior coin1b;
	
	CoinBehavior coin2b;
	
	CoinBehavior coin3b;
	
	CoinBehavior coin4b;
	
	public Transform CoinSpawnL1;
	
	public Transform CoinSpawnL2;
	
	public Transform CoinSpawnL3;
	
	public Transform CoinSpawnL4;
	
	public Transform CoinSpawnM1;
	
	public Transform CoinSpawnM2;
	
	public Transform CoinSpawnM3;
	
	public Transform CoinSpawnM4;
	
	public Transform CoinSpawnR1;
	
	public Transform CoinSpawnR2;
	
	public Transform CoinSpawnR3;
	
	public Transform CoinSpawnR4;
	
	int countRespawnCoin = 0;
	/// <summary>
	/// With 177, an attempt happens on every 178th counted frame.
	/// </summary>
	public int countRespawnCoinMAX = 177;
	
	GameData myGD;
	
	
	// Use this for initialization
	void Start () {
		 coin1b = Coin1.GetComponent<CoinBehavior>();
		 coin2b = Coin2.GetComponent<CoinBehavior>();
		 coin3b = Coin3.GetComponent<CoinBehavior>();
		 coin4b = Coin4.GetComponent<CoinBehavior>();
		
		myGD = gameObject.GetComponent<GameData>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (GlobalData.isGAME_PAUSE)
		{
			return;
		}
		
		if (myGD.CheckIfGameFail()) {
			return;
		}
		
		countRespawnCoin ++;
		
		if (countRespawnCoin > countRespawnCoinMAX)
		{
			// The counter resets whether or not the respawn succeeds, so a skipped attempt waits a
			// full cycle.
			countRespawnCoin = 0;
			
			RespawnCoin ();
		}
	}
	
	private void RespawnCoin()
	{
		// Only refills when every coin is dead. If any coin is still on the road, the attempt is
		// skipped.
		if (!coin1b.GetIsAlive() && !coin2b.GetIsAlive() && !coin3b.GetIsAlive() && !coin4b.GetIsAlive())
		{
			// The integer range is 0 to 89, so left, middle and right each get 30 values, a
			// one-in-three chance.
			int tmpNum = Random.Range(0, 90);
			
			if (tmpNum < 30)
			{
				Coin1.transform.position = CoinSpawnL1.position;
				Coin2.transform.position = CoinSpawnL2.position;
				Coin3.transform.position = CoinSpawnL3.position;
				Coin4.transform.position = CoinSpawnL4.position;
				
				coin1b.SetIsAlive(true);
				coin2b.SetIsAlive(true);
				coin3b.SetIsAlive(true);
				coin4b.SetIsAlive(true);
			}
			else if (tmpNum < 60)
			{
				Coin1.transform.position = CoinSpawnM1.position;
				Coin2.transform.position = CoinSpawnM2.position;
				Coin3.transform.position = CoinSpawnM3.position;
				Coin4.transform.position = CoinSpawnM4.position;
				
				coin1b.SetIsAlive(true);
				coin2b.SetIsAlive(true);
				coin3b.SetIsAlive(true);
				coin4b.SetIsAlive(true);
			}
			else
			{
				Coin1.transform.position = CoinSpawnR1.position;
				Coin2.transform.position = CoinSpawnR2.position;
				Coin3.transform.position = CoinSpawnR3.position;
				Coin4.transform.position = CoinSpawnR4.position;
				
				coin1b.SetIsAlive(true);
				coin2b.SetIsAlive(true);
				coin3b.SetIsAlive(true);
				coin4b.SetIsAlive(true);
			}
			
			// Undoes the kinematic state set on pickup so the coins take part in physics again.
			Coin1.rigidbody.isKinematic = false;
			Coin2.rigidbody.isKinematic = false;
			Coin3.rigidbody.isKinematic = false;
			Coin4.rigidbody.isKinematic = false;
		}
	}
}
