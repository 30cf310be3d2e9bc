// Stand-in for the camera path animator plug-in: a small working replacement with the types the
// game's scripts use. Written from the scripts' calls; not the plug-in's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Listeners by event name; a dispatch reaches the listeners added at that moment.</summary>
public static class CameraPathEvent
{
	public const string ANIMATION_FINISHED = "ANIMATION_FINISHED";
	public delegate void CameraPathEventHandler();

	static readonly Dictionary<string, List<CameraPathEventHandler>> listeners = new Dictionary<string, List<CameraPathEventHandler>>();

	static CameraPathEvent() { Engine.onReset += listeners.Clear; }

	public static void AddListener(string eventType, CameraPathEventHandler handler)
	{
		if(!listeners.ContainsKey(eventType))
			listeners[eventType] = new List<CameraPathEventHandler>();
		listeners[eventType].Add(handler);
	}

	public static void RemoveListener(string eventType, CameraPathEventHandler handler)
	{
		if(listeners.ContainsKey(eventType))
			listeners[eventType].Remove(handler);
	}

	public static void Dispatch(string eventType)
	{
		if(listeners.ContainsKey(eventType))
			foreach(CameraPathEventHandler handler in listeners[eventType].ToArray())
				handler();
	}
}

/// <summary>Moves animationObject along a bezier curve through controlPoints (local to this
/// object) at pathSpeed units a second from the Seek point; at the end it stops and dispatches
/// ANIMATION_FINISHED.</summary>
public class CameraPathBezierAnimator : MonoBehaviour
{
	public Transform animationObject;
	public Vector3[] controlPoints = new Vector3[0];
	public float pathSpeed = 10f;

	float travelled;
	bool playing;

	Vector3 PointAt(float t)
	{
		Vector3[] p = new Vector3[controlPoints.Length];
		for(int i = 0; i < p.Length; i++)
			p[i] = transform.TransformPoint(controlPoints[i]);
		for(int n = p.Length - 1; n > 0; n--)
			for(int i = 0; i < n; i++)
				p[i] = Vector3.Lerp(p[i], p[i + 1], t);
		return p.Length > 0 ? p[0] : transform.position;
	}

	const int Samples = 64;

	float Length()
	{
		float length = 0f;
		for(int i = 0; i < Samples; i++)
			length += Vector3.Distance(PointAt((float)i / Samples), PointAt((float)(i + 1) / Samples));
		return length;
	}

	/// <summary>The point at a distance along the curve, by its sampled length.</summary>
	Vector3 PointAtDistance(float distance)
	{
		for(int i = 0; i < Samples; i++) {
			Vector3 a = PointAt((float)i / Samples), b = PointAt((float)(i + 1) / Samples);
			float step = Vector3.Distance(a, b);
			if(distance <= step)
				return step > 0f ? Vector3.Lerp(a, b, distance / step) : a;
			distance -= step;
		}
		return PointAt(1f);
	}

	void Place()
	{
		if(animationObject != null)
			animationObject.position = PointAtDistance(travelled);
	}

	/// <summary>Goes to a point given as a fraction (0 to 1) of the path.</summary>
	public void Seek(float value)
	{
		travelled = Mathf.Clamp01(value) * Length();
		Place();
	}

	public void Play() { playing = true; }

	void Update()
	{
		if(!playing)
			return;
		float length = Length();
		travelled += pathSpeed * Time.deltaTime;
		if(travelled >= length) {
			travelled = length;
			Place();
			playing = false;
			CameraPathEvent.Dispatch(CameraPathEvent.ANIMATION_FINISHED);
			return;
		}
		Place();
	}
}
