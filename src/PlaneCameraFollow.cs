/*
 * Places the camera behind and above its target every LateUpdate once flight has started; after
 * death it stops following and only turns to the target while the game-over wait is positive.
 */
using UnityEngine;

public class PlaneCameraFollow : MonoBehaviour 
{
	public Transform mTargetToFollow;
		
	public float distance = 1.0f;
	public float height = 0.2f;
	
	private ToonPlane toonPlaneScript;
	private PlayerData mPlayerData;
	
	void Start()
	{
		toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane> ();
		mPlayerData = PlayerData.GetInstance ();
	}
	
	void LateUpdate () 
	{	
		if(!mTargetToFollow)
		{
			return;
		}

		if(toonPlaneScript.mStartFly == false)
		{
			return;
		}
		
		if(mPlayerData.isPlayerDead)
		{
			if(toonPlaneScript.waitToShowGameOver > 0)
			{
				this.transform.LookAt (mTargetToFollow.position);
			}
			return;
		}
		
		Vector3 newPos = mTargetToFollow.position;
		// The offsets use world z and y, not the target's facing.
		newPos.z = newPos.z - distance;
		newPos.y = mTargetToFollow.position.y + height;
		
		this.transform.position = newPos;
		
		this.transform.LookAt (mTargetToFollow);
	}
}
