using UnityEngine;

/// <summary>
/// Sits on a TutorialCollider: which tutorial text to show (a negative index shows none), for how
/// many seconds, and whether passing it ends the tutorial.
/// </summary>
public class ShowTutorial : MonoBehaviour {
	
	public int textArrayIndex;
	public float duration;
	public bool tutorialEnds;
}
