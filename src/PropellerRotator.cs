using UnityEngine;

public class PropellerRotator : MonoBehaviour {
	
	public float RotationSpeed = 60f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Degrees per frame, so spin speed depends on frame rate.
		transform.Rotate(0, RotationSpeed, 0, Space.Self);
	}
}
