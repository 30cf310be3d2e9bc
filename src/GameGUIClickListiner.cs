/*
 * Logs a message whenever Unity sends OnClick to this object.
 */
using UnityEngine;

public class GameGUIClickListiner : MonoBehaviour {

	void Start () {
	
	}

    void OnClick () {
		Debug.Log ("Button Click");
    }
}
