// Stand-in for the NGUI plug-in: a small working replacement with the two types the game's
// scripts use. Written from the scripts' calls; not the plug-in's code.
using UnityEngine;

/// <summary>Hands OnClick, OnPress and OnHover that reach its object to its delegates.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public BoolDelegate onHover;

	void OnClick() { if(onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if(onPress != null) onPress(gameObject, isPressed); }
	void OnHover(bool isOver) { if(onHover != null) onHover(gameObject, isOver); }

	/// <summary>The listener on that object, added if it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if(listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>A text label.</summary>
public class UILabel : MonoBehaviour
{
	public string text = "";
}
