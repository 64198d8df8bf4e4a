using UnityEngine;

public class WheelRotate : MonoBehaviour {

	public float RotateSp = 3f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GlobalData.isGAME_PAUSE)
		{
			return;
		}
		
		// Turns a fixed amount per frame, so spin rate depends on frame rate.
		transform.Rotate(Vector3.right, RotateSp, Space.World);
	}
}
