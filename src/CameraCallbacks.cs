/*
 * Starts flight after the intro camera: start_camera_anim_ends waits 0.1 seconds, then sets
 * mStartFly on the ToonPlane found in Start on the PlayerParent-tagged object.
 */
using UnityEngine;

public class CameraCallbacks : MonoBehaviour {
	
	private ToonPlane toonPlaneScript;
	
	public Camera nextCamera;
	public Camera firstCamera;

	// Use this for initialization
	void Start () {
		toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		
	}
	
	public void start_camera_anim_ends(){
		
		Invoke ("startPlaneFly", 0.1f);
		
	}
	
	void startPlaneFly(){
		
		toonPlaneScript.mStartFly = true;
	}
	
	public float smooth = 2.0f;
}
