using UnityEngine;

public class ReadyRoomMotorBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		// Turntable spin of about 17.7 degrees per second around world up.
		transform.Rotate(Vector3.up, 17.7f * Time.deltaTime, Space.World);
	}
}
