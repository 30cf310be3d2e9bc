/*
 * Spins the object 90 degrees a second about world z and sets its scale to 50 times sin(2t) plus
 * 1.
 */
using UnityEngine;
 
public class RayEffect : MonoBehaviour {
 
	float scale;
	float Min = 25f, Max = 25f;

  	// Update is called once per frame
  	void Update ()
  	{
    transform.Rotate(0, 0, 90 * Time.smoothDeltaTime, Space.World);
	
	scale = (Min+Max) * Mathf.Sin(Time.time*2) + 1f;
	transform.localScale = new Vector3(scale, scale, scale);
	}
}
