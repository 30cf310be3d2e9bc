/*
 * Each LateUpdate, places this object at the target's x, z plus 506, and y zero.
 */
using UnityEngine;

public class MoveSunParticle : MonoBehaviour {
	
	public Transform mTargetToFollow;
	
	// Use this for initialization
	void Start () {
	}
	
	void LateUpdate() {
		Vector3 toPos = mTargetToFollow.position;
		toPos.z += 506;
		toPos.y = 0;
		transform.position = toPos;
	}
}
