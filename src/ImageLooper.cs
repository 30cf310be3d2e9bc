/*
 * Cycles this object's material texture through mImageSet every 0.2 seconds, wrapping back to the
 * first image, and does nothing while the set is empty.
 */
using UnityEngine;

public class ImageLooper : MonoBehaviour {
	
	public Texture[] mImageSet;
	int index = 0;
	
	void Start () {
		InvokeRepeating("changeTexture",0f, 0.2f);
	}
	
	void changeTexture () {

		if(mImageSet.Length > 0) {
			// Checking the wrap before use keeps index in range even if the set shrinks.
			if(index >= mImageSet.Length) {
				index = 0;
			}
			renderer.material.mainTexture = mImageSet[index];
			index ++;
		}
	}
}
