/*
 * Moves one traffic car along the road at GameData's speed until the player hits it. The hit
 * shakes and damages the bike, slows the road and switches the car into a crash state, where it
 * flies off with a random velocity and spin drawn in Start. The car plays the drive-by sound once
 * when it passes z -28 and destroys its root object when it leaves the play area. Movement acts on
 * the root transform, while the checks read this object's own position.
 */
using UnityEngine;

public class NPCarBehavior : MonoBehaviour {
	
	private float crashAroundSpeed;
	
	private float crashAngleRotateSpeed;
	
	/// <summary>
	/// Any value other than crashLeft or crashRight moves the car with the road.
	/// </summary>
	public string MyState = "normal";
	
	float destroyLine = -40f;
	
	private GameData myGameData;
	
	private GameObject myPC;
	
	private Transform myRoot;
	
	GameObject SparkSfx;
	
	GameObject DriveBySound;
	bool hasPlayedDriveBySound = false;
	
	// for crash use
	float randomX = 0f;
	float randomY = 0f;
	float randomZ = 0f;
	
	float crashRotateAxis = 0f;
	float crashRotateSp = 0f;
	int crashRotateAx = -1;

	// Use this for initialization
	void Start () {
		randomX = Random.Range(-30f,30f);
		randomY = Random.Range(3f,15f);
		randomZ = Random.Range(-30f,30f);
		
		crashRotateSp = Random.Range(10f,20f);
		
		crashRotateAxis = Random.Range(0f, 100f);
		// Picks the spin axis. Rolls above 60 (40%) spin one way about the up axis, 20 to 60 (40%)
		// spin the other way, and the rest (20%) spin about the right axis.
		if (crashRotateAxis > 60f)
		{
			crashRotateAx = 0;
		}
		else if (crashRotateAxis > 20f)
		{
			crashRotateAx = 1;
		}
		else
		{
			crashRotateAx = 2;
		}
		
		// Found by object name, unlike the tag lookups in CamFollow, CoinBehavior and
		// MotorControl.
		GameObject gameDataT = GameObject.Find("GameDataManager");
		myGameData = gameDataT.GetComponent<GameData>();
		
		SparkSfx = GameObject.FindWithTag("SFX1");
		
		DriveBySound = GameObject.FindWithTag("DriveSound");
		
		myPC = GameObject.FindWithTag("Player");
		
		myRoot = transform.root;
		
		crashAngleRotateSpeed = Random.Range(1f, 8f);
		crashAroundSpeed = crashAngleRotateSpeed;
	}
	
	void OnCollisionEnter (Collision colli)
	{
		string otherTag = colli.transform.root.gameObject.tag;
		
		if (otherTag == "Player")
		{
			// Sparks go to the first contact point.
			SparkSfx.transform.position = colli.contacts[0].point;
			SparkSfx.GetComponent<ParticleSystem>().Play();
			
			HandlePlayerCollision();
		}
	}
	
	private void HandlePlayerCollision()
	{
		// A player at or to the left of the car gives crashLeft.
		if (myPC.transform.position.x <= transform.position.x)
		{
			MyState = "crashLeft";
		}
		else
		{
			MyState = "crashRight";
		}
		
		myPC.GetComponent<MotorControl>().DoBodyShake();
		myPC.GetComponent<MotorControl>().DoTakeDamage(3f);
		
		myGameData.DoDecreaseRoadSpeed(1.0f);
	}

	// Update is called once per frame
	void FixedUpdate () {
		
		if (GlobalData.isGAME_PAUSE)
		{
			return;
		}
		
		switch (MyState)
		{
			case "crashLeft":
				CrashTurnAround(1);
				break;
			case "crashRight":
				CrashTurnAround(0);
				break;
			default:
				MoveAlongRoad();
				break;
		}
		
		if (!hasPlayedDriveBySound)
		{
			if (transform.position.z < -28f)
			{
				DriveBySound.audio.pitch = Random.Range(0.8f, 1.1f);
				DriveBySound.audio.Play();
				
				hasPlayedDriveBySound = true;
			}
		}
		
		
		CheckForDestroy();
	}
	
	//state -->
	private void CrashTurnAround(int i = 0)
	{
		float tmpX = 0f;
		float tmpY = 0f;
		float tmpZ = 0f;
		
		if (i == 0)
		{
			tmpX = crashAroundSpeed * randomX * -1f;
		}
		else if (i == 1)
		{
			tmpX = crashAroundSpeed * randomX;
		}
		
		tmpX = myRoot.position.x + (randomX * Time.deltaTime);
		// randomY is at least 3 per second, so a crashed car climbs on every step until it passes
		// one of the CheckForDestroy limits.
		tmpY = myRoot.position.y + (randomY * Time.deltaTime);
		tmpZ = myRoot.position.z + (randomZ * Time.deltaTime);
		
		myRoot.position = new Vector3(tmpX,tmpY,tmpZ);
		
		if (crashRotateAx == 0)
		{
			myRoot.RotateAround(Vector3.up, crashRotateSp * Time.deltaTime);
		}
		else if (crashRotateAx == 1)
		{
			myRoot.RotateAround(Vector3.up, -1f * crashRotateSp * Time.deltaTime);
		}
		
		else
		{
			myRoot.RotateAround(Vector3.right, crashRotateSp * Time.deltaTime);
		}

	}
	
	//<-- state
	
	private void MoveAlongRoad()
	{
		float tmpZ = myRoot.position.z + (myGameData.GetRoadSpeed() * Time.deltaTime);
		myRoot.position = new Vector3(myRoot.position.x,myRoot.position.y,tmpZ);
	}
	
	private void CheckForDestroy()
	{
		// Removes the whole root once it is past z -40, beyond x ±30, or above y 30.
		if (transform.position.z < destroyLine)
		{
			Destroy(transform.root.gameObject);
		}
		else if (transform.position.x > 30f)
		{
			Destroy(transform.root.gameObject);
		}
		else if (transform.position.x < -30f)
		{
			Destroy(transform.root.gameObject);
		}
		else if (transform.position.y > 30f)
		{
			Destroy(transform.root.gameObject);
		}
	}
}
