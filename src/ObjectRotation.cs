/*
 * Spins the object about world Y each frame, or holds its starting rotation when locked, and can
 * also bob it up and down around its starting height.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour 
{
	private int randomMultiply;
	private float RotationSpeed = 90f;
	public bool applyRandomSpeed;
	public bool lockChildRotationOnYAxis;
	public bool showFloatingMovement;
	
	Vector3 initialVector;
	Vector3 moveUpVector;
	Vector3 moveDownVector;
	bool floatUp;
	
	Quaternion initialRot;
	void Start () 
	{
		randomMultiply = 2;
		if(applyRandomSpeed)
		{
			// The integer range gives 2 to 4, so the spin is 180 to 360 degrees per second;
			// without this option it is 180.
			randomMultiply = Random.Range (2, 5);
		}
		
		if(lockChildRotationOnYAxis)
		{
			initialRot = this.transform.rotation;
		}
		
		initialVector = this.transform.position;
		// The bob targets are 2 units above and below the start position.
		moveUpVector = initialVector;
		moveUpVector.y = moveUpVector.y + 2;
		
		moveDownVector = initialVector;
		moveDownVector.y = moveDownVector.y - 2;
	}
	
	void Update ()
	{	
		if(lockChildRotationOnYAxis)
		{
			this.transform.rotation = initialRot;
		}
		else
		{
			this.transform.Rotate (0, (randomMultiply * RotationSpeed) * Time.deltaTime, 0, Space.World);
		}
		
		if(showFloatingMovement)
		{
			float currentMoveUpDistance = Vector3.Distance (this.transform.position, moveUpVector);
			float currentMoveDownDistance = Vector3.Distance (this.transform.position, moveDownVector);
			// Lerp eases toward the target and never quite reaches it, so the direction flips
			// within 0.5 units; floatUp starts false, so the first move is downward.
			if(currentMoveUpDistance <= 0.5f)
			{
				floatUp = false;
			}
			else if(currentMoveDownDistance <= 0.5f)
			{
				floatUp = true;
			}
			
			if(floatUp)
			{
				this.transform.position = Vector3.Lerp (this.transform.position, moveUpVector, 1.2f*Time.deltaTime);
			}
			else
			{
				this.transform.position = Vector3.Lerp (this.transform.position, moveDownVector, 1.2f*Time.deltaTime);
			}
		}
	}
}
