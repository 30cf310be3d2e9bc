/*
 * Moves an object back and forth between its start position and a target offset by moveOffset
 * along the axes named by animType. Start records both ends once. Each Update picks a direction by
 * checking which end is within 0.5 units, then eases toward that end with Lerp at a rate set by
 * PlayerData.regularSpeed and speedFactor. Rotate_Left and Rotate_Right match no branch in Start,
 * so their target equals the origin and the object stays put.
 */
using UnityEngine;

public class AnimationPrefab : MonoBehaviour {
	
	/// <summary>
	/// Left and Right shift x, Up and Down shift y, Forward and Backward shift z. Each named axis
	/// moves by the full moveOffset, so Move_Right_Up with 5 targets (+5, +5, 0), about 7.07 units
	/// away.
	/// </summary>
	public enum AnimationType{
		Move_Left,
		Move_Right,
		Move_Up,
		Move_Down,
		
		Move_Left_Up,
		Move_Right_Up,
		Move_Left_Down,
		Move_Right_Down,
		
		Move_Forward,
		Move_Backward,
		
		Move_Forward_Up,
		Move_Forward_Down,
		Move_Forward_Left,
		Move_Forward_Right,
		
		Move_Forward_Left_Up,
		Move_Forward_Left_Down,
		Move_Forward_Right_Up,
		Move_Forward_Right_Down,
		
		Rotate_Left,
		Rotate_Right,
		
		Anim_None
	}
	
	/// <summary>
	/// Anim_None makes both Start and Update return at once.
	/// </summary>
	public AnimationType animType = AnimationType.Anim_None;
	public float moveOffset = 5.0f;
	public float speedFactor = 1.0f;
	
	private Vector3 firstOrigin;
	private Vector3 animVectorPos;
	private PlayerData playerData;
	/// <summary>
	/// Direction flag, true while heading to animVectorPos; it starts false, and since the object
	/// begins at the origin, the first Update sets it true unless the target also lies within 0.5.
	/// </summary>
	private bool moveToAnimPos;
	
	// Use this for initialization
	void Start () {
		
		playerData = PlayerData.GetInstance();
		
		if(animType == AnimationType.Anim_None){			
			return;
		}
		
		firstOrigin = this.transform.position;
		animVectorPos = firstOrigin;
		
		if(animType == AnimationType.Move_Left){
			
			animVectorPos.x -= moveOffset;
		}
		else if(animType == AnimationType.Move_Right){
			
			animVectorPos.x += moveOffset;
		}
		else if(animType == AnimationType.Move_Up){
			
			animVectorPos.y += moveOffset;
		}
		else if(animType == AnimationType.Move_Down){
			
			animVectorPos.y -= moveOffset;
		}
		else if(animType == AnimationType.Move_Left_Up){
			
			animVectorPos.x -= moveOffset;
			animVectorPos.y += moveOffset;
		}
		else if(animType == AnimationType.Move_Left_Down){
			
			animVectorPos.x -= moveOffset;
			animVectorPos.y -= moveOffset;
		}
		else if(animType == AnimationType.Move_Right_Up){
			
			animVectorPos.x += moveOffset;
			animVectorPos.y += moveOffset;
		}
		else if(animType == AnimationType.Move_Right_Down){
			
			animVectorPos.x += moveOffset;
			animVectorPos.y -= moveOffset;
		}
		else if(animType == AnimationType.Move_Forward){
			
			animVectorPos.z += moveOffset;
		}
		else if(animType == AnimationType.Move_Backward){
			
			animVectorPos.z -= moveOffset;
		}
		else if(animType == AnimationType.Move_Forward_Up){
			
			animVectorPos.z += moveOffset;
			animVectorPos.y += moveOffset;
		}
		else if(animType == AnimationType.Move_Forward_Down){
			
			animVectorPos.z += moveOffset;
			animVectorPos.y -= moveOffset;
		}
		else if(animType == AnimationType.Move_Forward_Left){
			
			animVectorPos.z += moveOffset;
			animVectorPos.x -= moveOffset;			
		}
		else if(animType == AnimationType.Move_Forward_Right){
			
			animVectorPos.z += moveOffset;
			animVectorPos.x += moveOffset;			
		}
		else if(animType == AnimationType.Move_Forward_Left_Up){
			
			animVectorPos.z += moveOffset;
			animVectorPos.x -= moveOffset;
			animVectorPos.y += moveOffset;
		}
		else if(animType == AnimationType.Move_Forward_Left_Down){
			
			animVectorPos.z += moveOffset;
			animVectorPos.x -= moveOffset;
			animVectorPos.y -= moveOffset;
		}
		else if(animType == AnimationType.Move_Forward_Right_Up){
			
			animVectorPos.z += moveOffset;
			animVectorPos.x += moveOffset;
			animVectorPos.y += moveOffset;
		}
		else if(animType == AnimationType.Move_Forward_Right_Down){
			
			animVectorPos.z += moveOffset;
			animVectorPos.x += moveOffset;
			animVectorPos.y -= moveOffset;
		}
	}
	
	// Update is called once per frame
	
	
	void Update () {
		
		if(animType == AnimationType.Anim_None){			
			return;
		}
		
		float distFromAnimPosVector = Vector3.Distance(this.transform.position, animVectorPos);
		float distFromOrigin = Vector3.Distance(this.transform.position, firstOrigin);
		
		// The 0.5 windows are the turnaround points and the flag keeps its value in between; the
		// target test runs first, so when both ends lie within 0.5 of the object it heads home.
		if(distFromAnimPosVector <= 0.5f){
			moveToAnimPos = false;
		}
		else if(distFromOrigin <= 0.5f){
			moveToAnimPos = true;
		}
		
		if(moveToAnimPos == true){
			// Lerp takes a fraction of the remaining gap each frame, so motion slows near each end
			// and the 0.5 window ends the trip; regularSpeed 50, speedFactor 1 and deltaTime 0.02
			// cover 4% of the gap.
			this.transform.position = Vector3.Lerp(this.transform.position, animVectorPos, ((playerData.regularSpeed/50.0f) + speedFactor) * Time.deltaTime);
		}
		else{
			this.transform.position = Vector3.Lerp(this.transform.position, firstOrigin, ((playerData.regularSpeed/50.0f) + speedFactor) * Time.deltaTime);
		}
	}
	

}
