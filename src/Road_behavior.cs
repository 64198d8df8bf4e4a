/*
 * Scrolls a road segment by the road speed along its own forward axis. Once it passes
 * JumpZAxisLine, the segment moves RoadLength ahead of JumpToTarget so segments are reused. Its y
 * is held at YFix every frame.
 */
using UnityEngine;

public class Road_behavior : MonoBehaviour {
	
	GameData myGameData;
	
	public Transform JumpToTarget;
	
	public float JumpZAxisLine = -33f;
	
	public float RoadLength = 30f;
	
	public float YFix = -0.4f;

	// Use this for initialization
	void Start () {
		GameObject tmpObj = GameObject.Find("GameDataManager");
		myGameData = tmpObj.GetComponent<GameData>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (GlobalData.isGAME_PAUSE)
		{
			return;
		}
		
		UpdateLoc();
	}
	
	private void UpdateLoc()
	{
		transform.Translate(Vector3.forward * myGameData.GetRoadSpeed() * Time.deltaTime);
		
		if (transform.position.z < JumpZAxisLine)
		{
			// For example, JumpToTarget at z 10 with the default length of 30 places this segment
			// at z 40.
			transform.position = new Vector3 (transform.position.x,YFix,JumpToTarget.position.z + RoadLength);
		}

	}
	
	void LateUpdate()
	{
		if (GlobalData.isGAME_PAUSE)
		{
			return;
		}
		
		transform.position = new Vector3 (transform.position.x,YFix,transform.position.z);
	}
}
