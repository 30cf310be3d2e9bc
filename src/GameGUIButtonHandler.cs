/*
 * Shows the in-game shoot and nitrox buttons in an enabled or disabled look and passes shoot
 * presses to the ToonPlane player script. The inspector flags are read once in Start, so changing
 * them later does not swap the visuals. Listeners are attached only to the enabled objects. Only a
 * shoot press-down acts on the game; the other handlers just log.
 */
using UnityEngine;

public class GameGUIButtonHandler : MonoBehaviour {
		
	public bool isShootButtonEnabled = false;
	public bool isNitroxButtonEnabled = false;
	
	public bool isShootButtonClicked = false;
	public bool isNitroxButtonClicked = false;
	
	public GameObject shootButtonDisabled;
	public GameObject shootButtonEnabled;
	
	public GameObject nitroxButtonDisabled;
	public GameObject nitroxButtonEnabled;
	
	private ToonPlane toonPlaneScript;

	void Start () {
		// ToonPlane is looked up on this object first, then on the object tagged PlayerParent. If
		// neither has it, Start throws.
		toonPlaneScript = GetComponent<ToonPlane>();
		
		if(toonPlaneScript == null) {
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}
		
		// Both buttons default to the disabled look, and each true flag then swaps its pair.
		shootButtonDisabled.SetActive(true);
		shootButtonEnabled.SetActive(false);
		
		nitroxButtonDisabled.SetActive(true);
		nitroxButtonEnabled.SetActive(false);
		
		if(isShootButtonEnabled) {
			shootButtonEnabled.SetActive(true);
			shootButtonDisabled.SetActive(false);
		}
		if(isNitroxButtonEnabled) {
			nitroxButtonEnabled.SetActive(true);
			nitroxButtonDisabled.SetActive(false);
		}
		
		UIEventListener.Get(shootButtonEnabled).onClick += onClickShootButton;
		UIEventListener.Get(nitroxButtonEnabled).onClick += onClickNitroxButton;
		UIEventListener.Get(shootButtonEnabled).onPress += OnPressShootButton;
		UIEventListener.Get(nitroxButtonEnabled).onPress += OnPressNitroxButton;
		UIEventListener.Get(shootButtonEnabled).onHover += OnHoverShootButton;
	}
	
	void OnPressShootButton(GameObject button, bool isPressDown) {
		Debug.Log ("OnPressShootButton: " + isPressDown);
		// Fires once per press-down; the release call arrives with false and only logs.
		if(isPressDown) {
			
			toonPlaneScript.fireBullet();
		}
	}
	
	void OnHoverShootButton(GameObject button, bool isOver) {
		Debug.Log ("OnHoverShootButton: " + isOver);
	}
	
	void onClickShootButton(GameObject button) {
		Debug.Log ("onClickShootButton: ");
	}
	void OnPressNitroxButton(GameObject button, bool isPressDown) {
		Debug.Log ("OnPressNitroxButton: " + isPressDown);
	}
	
	void onClickNitroxButton(GameObject button) {
		Debug.Log ("onClickNitroxButton: ");
	}
}
