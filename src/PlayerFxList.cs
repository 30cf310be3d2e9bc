using UnityEngine;

/// <summary>
/// Has no behaviour; empty Start and Update still get called by Unity.
/// </summary>
public class PlayerFxList : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
    
	// Update is called once per frame
	void Update () {
	
	}
}
