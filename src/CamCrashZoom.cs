/*
 * Plays a short camera push-in after a crash. DoCamZoom arms a frame counter. Each unpaused Update
 * then advances the counter and lets CamPan move the camera's z toward -32.4, hold it there, then
 * ease it back and snap it to -33.52 after 120 frames.
 */
using UnityEngine;

public class CamCrashZoom : MonoBehaviour {
	
	bool isCrashing = false;
	int countZoom = 0;

	void Start () {
	
	}
	
	/// <summary>
	/// Calling this mid-sequence restarts it from frame zero.
	/// </summary>
	public void DoCamZoom()
	{
		isCrashing = true;
		countZoom = 0;
	}
	
	void Update () {
		if (GlobalData.isGAME_PAUSE) {
			return;
		}
		
		if (isCrashing)
		{
			// Incremented before CamPan runs, so CamPan first sees 1.
			countZoom ++;
			
			CamPan();
		}
	}
	
	private void CamZoom()
	{
		//zoom in
		int soonThreshold = 20;
		
		int lateThreshold = 50;
		
		if (countZoom < soonThreshold)
		{
			if (camera.fieldOfView - 5f > 50f)
			{
				camera.fieldOfView -= 5f;
			}
			else
			{
				camera.fieldOfView = 50f;
			}
		}
		else if (countZoom > lateThreshold)
		{
			if (camera.fieldOfView + 0.5f < 60f)
			{
				camera.fieldOfView += 0.5f;
			}
			else
			{
				camera.fieldOfView = 60f;
			}
		}
		
		
		//zoom out
		if (countZoom > 120)
		{
			isCrashing = false;
			countZoom = 0;
			camera.fieldOfView = 60;
		}
	}
	
	private void CamPan()
	{
		if (countZoom < 20)
		{
			// Eases a quarter of the remaining gap each frame for frames 1 to 19. From -33.52 the
			// first step moves 0.28, to -33.24. Frames 20 to 50 leave z unchanged.
			float tmpZ = transform.position.z + (-32.4f - transform.position.z)/4f;
			transform.position = new Vector3(transform.position.x,transform.position.y,tmpZ);
		}
		else if (countZoom > 50)
		{
			// Returns at one twentieth per frame, then the block below snaps to exactly -33.52.
			float tmpZ = transform.position.z + (-33.52f - transform.position.z)/20f;
			transform.position = new Vector3(transform.position.x,transform.position.y,tmpZ);
		}
		
		//pan back
		if (countZoom > 120)
		{
			isCrashing = false;
			countZoom = 0;
			transform.position = new Vector3(transform.position.x,transform.position.y,-33.52f);
		}
	}
}
