/*
 * Snaps this object to the target plus 1 on z and 0.5 on y in LateUpdate, after the target has
 * moved.
 */
using UnityEngine;

public class CameraZoomFollowUp : MonoBehaviour {
	
	public Camera m_Camera_SelfPointer;	
	public Transform mTargetToFollow;
		
	// Update is called once per frame
	void LateUpdate () {
		Vector3 pos_vect = mTargetToFollow.position;
		pos_vect.z++;
		pos_vect.y += 0.5f;
		this.transform.position = pos_vect;

	}
}
