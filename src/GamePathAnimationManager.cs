/*
 * Plays a scripted camera fly-through when the player reaches a prefab that asks for one, then
 * returns control. PlayAnimationIfMatched picks the pillar or default animator list from the
 * prefab's theme and spawns the chosen animator at ground level. It starts the animator at the
 * player's speed, may swap the main camera for an animation camera, may change time scale, and
 * subscribes to the finished event. OnAnimationFinished undoes those steps and tells ToonPlane to
 * leave auto mode.
 */
using UnityEngine;

public class GamePathAnimationManager : MonoBehaviour {
	
	[SerializeField]
	public GameObject[] pandoraPathAnimatorList;
	
	[SerializeField]
	public GameObject[] pillarPathAnimatorList;

    public Camera mainCamera;
	public Camera[] animCameraList;
	public GameObject autoBG_effect;

	private Camera currentAutoCamera;
	private GameObject curPathAnimator;
	private ToonPlane toonPlaneScript;
	private bool makeFlyAreaUpAfterAnim;

	void Start () {
		toonPlaneScript = GetComponent<ToonPlane>();
		if(toonPlaneScript == null) {
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}
	}

	public bool PlayAnimationIfMatched (GameObject parentObject, Vector3 pos, float playerSpeed) {
		MyPrefab parentComponent = parentObject.GetComponent<MyPrefab>();

		int	index = parentComponent.autoPathAnimIndex;
		GameObject[] pathAnimList;
		
		pathAnimList = pandoraPathAnimatorList;
		if(parentComponent.theme_pillar) {
			pathAnimList = pillarPathAnimatorList;
		}

		// An index outside the list, such as -1 or one equal to the length, returns false and
		// changes nothing.
		if(index < 0 || index > (pathAnimList.Length - 1)) {
			return false;
		}
		Debug.Log("PlayAnimationIfMatched");

		// Only one animator exists at a time, so a running one is destroyed before the new one
		// starts.
		if(curPathAnimator != null) {
			Destroy(curPathAnimator);
			curPathAnimator = null;
		}

		if(pathAnimList[index] != null) {

			// Height is pinned to 0, while x and z follow the given position.
			pos.y = 0f;
			curPathAnimator = (GameObject) Instantiate(pathAnimList[index], pos, Quaternion.identity);
			curPathAnimator.SetActive(true);

			curPathAnimator.GetComponent<CameraPathBezierAnimator>().pathSpeed = playerSpeed;
			curPathAnimator.GetComponent<CameraPathBezierAnimator>().Seek(0f);
			curPathAnimator.GetComponent<CameraPathBezierAnimator>().Play();

			int camIndex = parentComponent.changeCameraIndex;
			// A value of -1 picks at random among all cameras. Only 1 up to length-1 swap cameras,
			// so a result of 0, or any value out of range, keeps the main camera.
			if(camIndex == -1) {
				camIndex = Random.Range(0, animCameraList.Length);
			}
			if(camIndex >= 1 && camIndex < animCameraList.Length) {
				// A camera still on from a fly-through that was cut short is switched off first.
				if(currentAutoCamera != null) {
					currentAutoCamera.gameObject.SetActive(false);
				}
				currentAutoCamera = animCameraList [camIndex];
				
				mainCamera.gameObject.SetActive(false);
				currentAutoCamera.gameObject.SetActive(true);
			}

			// A cameraSpeed of 0 or below leaves time scale unchanged.
			if(parentComponent.cameraSpeed > 0f) {
				Time.timeScale = parentComponent.cameraSpeed;
			}
			makeFlyAreaUpAfterAnim = parentComponent.makeFlyOverUpAfterAnim;

			// OnAnimationFinished removes this listener, so each play subscribes for exactly one
			// finish.
			CameraPathEvent.AddListener(CameraPathEvent.ANIMATION_FINISHED, OnAnimationFinished);

			if(autoBG_effect != null) {
				autoBG_effect.SetActive(true);
			}
			
			return true;
		}
		else {
			Debug.Log("NO Animation");
			return false;
		}
	}

	void OnAnimationFinished () {
		CameraPathEvent.RemoveListener(CameraPathEvent.ANIMATION_FINISHED, OnAnimationFinished);
		
		if(curPathAnimator != null) {
			Destroy(curPathAnimator);
			curPathAnimator = null;
		}
		
		if(autoBG_effect != null) {
			autoBG_effect.SetActive(false);
		}
		
		// An inactive main camera means an animation camera took over, so that swap is reversed
		// here.
		if(!mainCamera.gameObject.activeSelf) {
			mainCamera.gameObject.SetActive(true);
			currentAutoCamera.gameObject.SetActive(false);
			currentAutoCamera = null;
		}

		if(Time.timeScale != 1f) {
			Time.timeScale = 1f;
		}

		// Passes on the flag saved from the prefab when the animation started.
		toonPlaneScript.DisableAutoAnimation(makeFlyAreaUpAfterAnim);
	}
}
