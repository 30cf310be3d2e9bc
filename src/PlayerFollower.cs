using UnityEngine;

/// <summary>
/// Copies the target position each frame after movement; locked x and y keep this object's own
/// current value, a locked z the value it started with.
/// </summary>
public class PlayerFollower : MonoBehaviour {
	
	public Transform mTargetToFollow;
	public bool keepYAxisAtConstantHeight;
	public bool keepZAxisAtConstantHeight;
	public bool keepXAxisAtConstantHeight;
	
	Vector3 initialPos;
	// Use this for initialization
	void Start () {
		initialPos = this.transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		Vector3 target = mTargetToFollow.position;
		if(keepZAxisAtConstantHeight)
			target.z = initialPos.z;
		else
			target.z += 0.5f;
		
		
		if(keepYAxisAtConstantHeight)
			target.y = this.transform.position.y;
		
		if(keepXAxisAtConstantHeight)
			target.x = this.transform.position.x;
		
		this.transform.position = target;
	}
}
