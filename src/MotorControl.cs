/*
 * Controls the player bike. Update turns keyboard or GameData mobile input into a strafe speed and
 * runs the shake, tilt and engine-pitch effects, and FixedUpdate applies the strafe within the
 * lane lines. Car collisions call DoBodyShake and DoTakeDamage. Once health drops below zero,
 * DoGameOverFly marks the round failed in GameData; after that Update does nothing and FixedUpdate
 * spins the bike and drifts it away.
 */
using UnityEngine;

public class MotorControl : MonoBehaviour
{
	
	/// <summary>
	/// Units per second at a full input of 1.
	/// </summary>
	float StrafSpeed = 7.0f;
	float actualStrafSpeed = 0f;
	
	public Transform BodyModel;
	public Transform myCam;
	
	bool isFail = false;
	public bool isMobileControl = false;
	bool isBodyTiltLeft = false;
	bool isBodyTiltRight = false;
	
	bool isBodyShaking = false;
	float bodyShakeTargetAngle = 0f;
	/// <summary>
	/// Length of a shake, in Update frames.
	/// </summary>
	int countBodyShakeTimeMAX = 80;
	int countBodyShakeTime = 0;
	int countSwitchBodyShakeTarget = 0;
	int lastBodyShakeTarget = 0;
	
	//health
	float myFullHealth = 100f;
	/// <summary>
	/// Starts at myFullHealth (100) and is clamped to 0 on failure.
	/// </summary>
	float myCurrentHealth;
	GameData myGameData;
	
	GameObject explosiveSFX;
	
	//idle sound
	public GameObject idleSound1;
	float idleSoundLowestPitch = 1.5f;
	float idleSoundHighestPitch = 2.2f;
	float idleSoundPitchIncrease = 0.005f;
	float idleSoundPitchDecrease = 0.01f;
	
	public AudioClip crashBrakeSound;
	
	GameObject CrashSound;

	void Start ()
	{
		GameObject myGDObject = GameObject.FindWithTag("GAMEDATA");
		myGameData = myGDObject.GetComponent<GameData>();	
		myCurrentHealth = myFullHealth;
		
		explosiveSFX = GameObject.FindWithTag("SFX2");
		
		idleSound1.audio.enabled = true;
		idleSound1.audio.pitch = 1.0f;
		
		CrashSound = GameObject.FindWithTag("CrashSound");
	}
	
	/// <summary>
	/// NPCarBehavior calls this once per car collision, right after DoBodyShake.
	/// </summary>
	public void DoTakeDamage(float n)
	{
		myCurrentHealth -= n;
		
		// Each hit replays the shared crash sound at a random pitch between 0.5 and 1.7.
		CrashSound.audio.pitch = Random.Range(0.5f, 1.7f);
		CrashSound.audio.Play();
		
		// A roll above 5 in the 0.1 to 10 range plays the brake clip on roughly half of all hits.
		float soundRandomNumber = Random.Range(0.1f, 10);
		if (soundRandomNumber > 5f)
		{
			AudioSource.PlayClipAtPoint(crashBrakeSound, transform.position, 0.9f);
		}
		
		// The test is strictly below zero. At 3 damage per car hit, health is 1 after 33 hits and
		// the 34th hit ends the round.
		if (myCurrentHealth < 0f)
		{
			myCurrentHealth = 0f;
			DoGameOverFly();
		}
	}
	
	public float GetHealthRatio()
	{
		// Ranges from 1 down to 0, for example 0.97 after one 3-point hit.
		return myCurrentHealth/myFullHealth;
	}
	
	public void DoBodyShake()
	{
		isBodyShaking = true;
		
		countBodyShakeTime = 0;
		countSwitchBodyShakeTarget = 0;
		
		// myCam must carry a CamCrashZoom, and each shake restarts its push-in.
		myCam.GetComponent<CamCrashZoom>().DoCamZoom();
		
		explosiveSFX.transform.position = transform.position;
		explosiveSFX.GetComponent<ParticleSystem>().Play();
	}
	
	public void DoGameOverFly()
	{
		explosiveSFX.transform.position = transform.position;
		explosiveSFX.GetComponent<ParticleSystem>().Play();
		
		AudioSource.PlayClipAtPoint(crashBrakeSound, transform.position, 0.9f);
		
		isFail = true;
		// isFail keeps UpdateIdleSoundPitch from touching the stopped, disabled source again.
		idleSound1.audio.Stop();
		idleSound1.audio.enabled = false;
		myGameData.SetGameFail();
	}
	
	void Update ()
	{
		if (GlobalData.isGAME_PAUSE) {
			return;
		}
		
		// After failure, input is no longer read, so actualStrafSpeed keeps its last value, but
		// FixedUpdate takes the crash branch instead.
		if (!isFail)
		{
			if (isMobileControl)
			{
				actualStrafSpeed = myGameData.GetMobileInputSp() * StrafSpeed;
			}
			else
			{
				// Read here every frame and applied in FixedUpdate.
				actualStrafSpeed = Input.GetAxis("Horizontal") * StrafSpeed;
			}
			
			// Runs before UpdateBodyTilt, so it sees the tilt flags from the previous frame.
			UpdateBodyShake();
			
			UpdateBodyTilt();
			
			UpdateIdleSoundPitch();
		}
	}
	
	/// <summary>
	/// Pitch drops while leaning and climbs while upright, clamped to 1.5..2.2. Start sets it to
	/// 1.0, so it climbs from there while upright and jumps to the 1.5 floor on the first lean.
	/// </summary>
	private void UpdateIdleSoundPitch()
	{
		if (isBodyTiltRight || isBodyTiltLeft)
		{
			idleSound1.audio.pitch -= idleSoundPitchDecrease;
			if (idleSound1.audio.pitch < idleSoundLowestPitch) {
				idleSound1.audio.pitch = idleSoundLowestPitch;
			}
		}
		else
		{
			idleSound1.audio.pitch += idleSoundPitchIncrease;
			if (idleSound1.audio.pitch > idleSoundHighestPitch) {
				idleSound1.audio.pitch = idleSoundHighestPitch;
			}
		}
	}
	
	private void UpdateBodyTilt()
	{
		if (!isMobileControl)
		{
			// A positive axis sets isBodyTiltLeft, which maps to +15 degrees below. A negative
			// axis sets isBodyTiltRight and -15.
			if (Input.GetAxis("Horizontal") > 0.0f)
			{
				isBodyTiltRight = false;
				isBodyTiltLeft = true;
			}
			else if (Input.GetAxis("Horizontal") < 0.0f)
			{
				isBodyTiltRight = true;
				isBodyTiltLeft = false;
			}
			else
			{
				isBodyTiltLeft = false;
				isBodyTiltRight = false;
			}
		}
		else
		{
			if (myGameData.GetMobileInputSp() > 0.0f)
			{
				isBodyTiltRight = false;
				isBodyTiltLeft = true;
			}
			else if (myGameData.GetMobileInputSp() < 0.0f)
			{
				isBodyTiltRight = true;
				isBodyTiltLeft = false;
			}
			else
			{
				isBodyTiltLeft = false;
				isBodyTiltRight = false;
			}
			
		}
		
		float tmpDegree = 0f;
		float tmpAngle = BodyModel.localEulerAngles.y;
		
		if (isBodyTiltRight && !isBodyTiltLeft)
		{
			tmpDegree = -15f;
		}
		else if (isBodyTiltLeft && !isBodyTiltRight)
		{
			tmpDegree = 15f;
		}
		else if (!isBodyTiltRight && !isBodyTiltLeft)
		{
			tmpDegree = 0f;
		}
		
		// Euler y comes back as 0..360, so a target of -15 against a current 345 becomes 345,
		// and a target of 15 against 350 becomes 375; otherwise the lerp would swing the long way
		// round.
		if (tmpDegree >= tmpAngle)
		{
			if ((tmpDegree - tmpAngle) >= 180f)
			{
				tmpDegree -= 360f;
			}
		}
		else
		{
			if ((tmpAngle - tmpDegree) > 180f)
			{
				tmpDegree += 360f;
			}
		}
		
		// Closes an eighth of the gap each frame, so easing from 0 toward 15 gives 1.875 on the
		// first frame.
		float tmpValue = BodyModel.localEulerAngles.y + ((tmpDegree - BodyModel.localEulerAngles.y)/8f);
		BodyModel.localEulerAngles = new Vector3 (BodyModel.localEulerAngles.x,tmpValue,BodyModel.localEulerAngles.z);
	}
	
	private void UpdateBodyShake()
	{
		float tmpAngle = BodyModel.eulerAngles.y;
		
		float tmpValue = 0f;
		
		// When not shaking, this eases toward the same 0 or ±15 target as UpdateBodyTilt, so the
		// model gets two easing passes each frame.
		if (!isBodyShaking)
		{
			bodyShakeTargetAngle = isBodyTiltLeft ? 15f : (isBodyTiltRight ? -15f : 0f);
			
			if (bodyShakeTargetAngle >= tmpAngle) 
			{
			if ((bodyShakeTargetAngle - tmpAngle) >= 180f) 
			{
				bodyShakeTargetAngle -= 360f;
			}
			} 
			else 
			{
				if ((tmpAngle - bodyShakeTargetAngle) > 180f) 
				{
					bodyShakeTargetAngle += 360f;
				}
			}
			
			tmpValue = BodyModel.eulerAngles.y + ((bodyShakeTargetAngle - BodyModel.eulerAngles.y)/8f);
			BodyModel.localEulerAngles = new Vector3 (BodyModel.eulerAngles.x,tmpValue,BodyModel.eulerAngles.z);
		}
		else
		{
			countBodyShakeTime ++;
			
			// After 80 frames the shake ends and the target is reset to 0 before the tilt logic
			// takes over again.
			if (countBodyShakeTime > countBodyShakeTimeMAX)
			{
				countBodyShakeTime = 0;
				countSwitchBodyShakeTarget = 0;
				
				isBodyShaking = false;
				bodyShakeTargetAngle = 0f;
				return;
			}
			
			//shake style 2
			ShakePlan2();
			
			if (bodyShakeTargetAngle >= tmpAngle) 
			{
				if ((bodyShakeTargetAngle - tmpAngle) >= 180f) 
				{
					bodyShakeTargetAngle -= 360f;
				}
			} 
			else 
			{
				if ((tmpAngle - bodyShakeTargetAngle) > 180f) 
				{
					bodyShakeTargetAngle += 360f;
				}
			}
			
			// Until ShakePlan2's first change at frame 8, the target stays at the tilt value set
			// before the shake. Each frame closes a sixth of the gap, faster than the tilt's
			// eighth.
			tmpValue = BodyModel.eulerAngles.y + ((bodyShakeTargetAngle - BodyModel.eulerAngles.y)/6f);
			BodyModel.eulerAngles = new Vector3 (BodyModel.eulerAngles.x,tmpValue,BodyModel.eulerAngles.z);
		}
	}
	
	void FixedUpdate()
	{
		if (!isFail)
		{
			// With a 0.02 step and full input, each step moves 0.14 units before clamping.
			float tmpX = transform.position.x + (actualStrafSpeed * Time.deltaTime);
			transform.position = new Vector3 (tmpX,transform.position.y,transform.position.z);
			
			if (transform.position.x < myGameData.GetLeftLine())
			{
				transform.position = new Vector3 (myGameData.GetLeftLine(),transform.position.y,transform.position.z);
			}
			else if (transform.position.x > myGameData.GetRightLine())
			{
				transform.position = new Vector3 (myGameData.GetRightLine(),transform.position.y,transform.position.z);
			}
		}
		else
		{
			float tmpRoadSpeed = myGameData.GetRoadSpeed();
			
			if (tmpRoadSpeed > 12f) {
				tmpRoadSpeed = 12f;
			}
			
			// After failure the bike spins 8 degrees per physics step. It also slides 3 units per
			// second toward -z and 1 unit per second away from x 0, with the side picked by the
			// sign of x.
			transform.Rotate(Vector3.up, 8f);
			
			if (transform.position.x <= 0f) {
				transform.position = new Vector3 (transform.position.x - (1f * Time.deltaTime),transform.position.y,transform.position.z - (3f*Time.deltaTime));
			} else {
				transform.position = new Vector3 (transform.position.x + (1f * Time.deltaTime),transform.position.y,transform.position.z - (3f*Time.deltaTime));
			}
		}
	}
	
	private void ShakePlan1()
	{
		switch (countBodyShakeTime)
		{
			case 5:
			bodyShakeTargetAngle = 30f;
			break;
			case 10:
			bodyShakeTargetAngle = -30f;
			break;
			case 15:
			bodyShakeTargetAngle = 28f;
			break;
			case 20:
			bodyShakeTargetAngle = -28f;
			break;
			case 25:
			bodyShakeTargetAngle = 27f;
			break;
			case 30:
			bodyShakeTargetAngle = -27f;
			break;
			case 35:
			bodyShakeTargetAngle = 25f;
			break;
			case 40:
			bodyShakeTargetAngle = -25f;
			break;
			case 45:
			bodyShakeTargetAngle = 25f;
			break;
			case 50:
			bodyShakeTargetAngle = -25f;
			break;
			case 55:
			bodyShakeTargetAngle = 10f;
			break;
			case 60:
			bodyShakeTargetAngle = 10f;
			break;
			case 65:
			bodyShakeTargetAngle = 5f;
			break;
		}
	}

	/// <summary>
	/// Sets a decaying, alternating target every 8 frames: 8, -8, 5, -5, 3, -3, 2, -2. From frame
	/// 64 until the shake ends at 80 it stays at -2.
	/// </summary>
	private void ShakePlan2()
	{
		switch (countBodyShakeTime)
		{
			case 8:
			bodyShakeTargetAngle = 8f;
			break;
			case 16:
			bodyShakeTargetAngle = -8f;
			break;
			case 24:
			bodyShakeTargetAngle = 5f;
			break;
			case 32:
			bodyShakeTargetAngle = -5f;
			break;
			case 40:
			bodyShakeTargetAngle = 3f;
			break;
			case 48:
			bodyShakeTargetAngle = -3f;
			break;
			case 56:
			bodyShakeTargetAngle = 2f;
			break;
			case 64:
			bodyShakeTargetAngle = -2f;
			break;
		}
	}
}
