/*
 * Moves one coin along the road at GameData's speed while it is alive and collects it when it
 * touches the player. CoinManager reads the alive flag to decide when coins can be respawned.
 */
using UnityEngine;

public class CoinBehavior : MonoBehaviour {
	
	GameData myGD;
	
	private bool isAlive = true;
	
	GameObject coinSFX;
	
	public AudioClip CoinSound1;
	
	int coinRandSound;
	
	float rotateSp = 1f;

	// Use this for initialization
	void Start () {
		GameObject gameD = GameObject.FindWithTag("GAMEDATA");
		myGD = gameD.GetComponent<GameData>();
		
		coinSFX = GameObject.FindWithTag("CoinSFX");
	}
	
	public bool GetIsAlive()
	{
		return isAlive;
	}
	
	public void SetIsAlive(bool b)
	{
		isAlive = b;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if (GlobalData.isGAME_PAUSE) {
			return;
		}
		
		if (!isAlive) {
			return;
		}
		
		float tmpZ = transform.position.z + (myGD.GetRoadSpeed() * Time.deltaTime);
		transform.position = new Vector3(transform.position.x,transform.position.y,tmpZ);
		
		// Past z -50 the coin counts as dead for respawning.
		if (transform.position.z < -50f)
		{
			SetIsAlive(false);
		}
	}
	
	void OnCollisionEnter (Collision colli)
	{
		if (!isAlive) {
			return;
		}
		
		// Checks the root's tag so that any child collider of the player counts.
		string otherTag = colli.transform.root.gameObject.tag;
		
		if (otherTag == "Player")
		{
			coinSFX.transform.position = new Vector3(colli.transform.position.x, colli.transform.position.y+0.2f, colli.transform.position.z);
			// Parks the coin on the same -50 line and makes it kinematic so it stops reacting to
			// physics until CoinManager turns physics back on.
			transform.position = new Vector3(transform.position.x,transform.position.y,-50f);
			
			coinSFX.GetComponent<ParticleSystem>().Play();
			
			myGD.AddCoin(1);
			
			SetIsAlive(false);
			
			rigidbody.isKinematic = true;
			
			AudioSource.PlayClipAtPoint(CoinSound1, colli.transform.position, 0.5f);
		}
	}
}
