using UnityEngine;

/// <summary>
/// Reads a finger swipe on the phone and, when the finger lifts, hands its main direction to
/// ToonPlane.onUserSwipe: the phone's way to climb and dive.
/// </summary>
public class SwipeDetector : MonoBehaviour {
	
	public enum Swipe_Type{Up, Down, Left, Right};
	
	// Shorter moves are taps, not swipes (screen pixels).
	public float minSwipeDistance = 50.0f;
	
	private ToonPlane toonPlaneScript;
	private Vector2 touchStartPos;
	private bool touchStarted = false;
	
	void Start () {
		toonPlaneScript = GetComponent<ToonPlane>();
		if(toonPlaneScript == null){
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}
	}
	
	void Update () {
		if(Input.touchCount == 0)
			return;
		
		Touch touch = Input.GetTouch(0);
		if(touch.phase == TouchPhase.Began)
		{
			touchStartPos = touch.position;
			touchStarted = true;
		}
		else if(touch.phase == TouchPhase.Ended && touchStarted)
		{
			touchStarted = false;
			Vector2 swipe = touch.position - touchStartPos;
			if(swipe.magnitude < minSwipeDistance)
				return;
			
			// The longer axis of the move decides the direction.
			if(Mathf.Abs(swipe.y) >= Mathf.Abs(swipe.x))
				toonPlaneScript.onUserSwipe(swipe.y > 0 ? Swipe_Type.Up : Swipe_Type.Down);
			else
				toonPlaneScript.onUserSwipe(swipe.x > 0 ? Swipe_Type.Right : Swipe_Type.Left);
		}
	}
}
