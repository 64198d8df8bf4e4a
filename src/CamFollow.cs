/*
 * Eases the camera's x toward FollowTarget on each physics step, clamped to the lane lines from
 * GameData, and stops moving once the round has failed.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {
	
	public Transform FollowTarget;
	
	GameData myGameData;
	
	private float CamPanSpeedSegment = 0.2f;

	// Use this for initialization
	void Start () {
		GameObject tmpObj = GameObject.FindWithTag("GAMEDATA");
		myGameData = tmpObj.GetComponent<GameData>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (!myGameData.CheckIfGameFail())
		{
			// Moves the gap times deltaTime/0.2. With a 0.02 step that is a tenth of the gap, so a
			// target 2 units off moves the camera 0.2.
			float tmpX =transform.position.x + ((FollowTarget.position.x - transform.position.x)/CamPanSpeedSegment * Time.deltaTime);
			
			if (tmpX < myGameData.GetLeftLine())
			{
				tmpX = myGameData.GetLeftLine();
			}
			else if (tmpX > myGameData.GetRightLine())
			{
				tmpX = myGameData.GetRightLine();
			}
			
			transform.position = new Vector3 (tmpX, transform.position.y,transform.position.z);
		}
	}
	
	 
}
