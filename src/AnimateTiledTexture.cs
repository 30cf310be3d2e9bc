/*
 * Plays a texture atlas as a flipbook. Start sizes the shared material's main texture to one cell
 * of the columns-by-rows grid, then a coroutine steps the frame index framesPerSecond times a
 * second.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Effects/AnimateTiledTexture")]
class AnimateTiledTexture : MonoBehaviour
{
	public int columns = 2;
	public int rows = 2;
	public float framesPerSecond = 10.0f;	

	// Started on every enable: switching the object off stops the coroutine.
	void OnEnable()
	{
		StartCoroutine(updateTiling());
	}

	void Start()
	{
		// set tiling
		Vector2 size = new Vector2( 1.0f / columns,1.0f / rows);
		renderer.sharedMaterial.SetTextureScale ("_MainTex", size);
	}
	
	private IEnumerator updateTiling() {
		while (true) {
			index++;
			if (index >= rows*columns) {
				index =0;
			}
			// build offset
			Vector2 offset =  new Vector2(((float)index / columns) - index / columns, ((float)(index / columns) / rows));

			renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
			yield return new WaitForSeconds(1.0f / framesPerSecond);
		}
	
	}
	
	int index = 0;
}
