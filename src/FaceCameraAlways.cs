using UnityEngine;

public class FaceCameraAlways : MonoBehaviour {
	
	public GameObject playerToLookAt;
	
	// Update is called once per frame
	void Update () {
	
		// Passing down as world up rolls the object 180 degrees while it faces the camera.
		this.transform.LookAt(Camera.mainCamera.transform.position, -Vector3.up);

	}
}
