using System;
using System.Globalization;
using UnityEngine;

/// <summary>The typed commands: each runs in order, and the game runs between them.</summary>
public static class Commands
{
	public const float FrameTime = 1f / 60f;

	/// <summary>Runs one command line; false when it is not understood.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch(words[0]) {
		case "wait":
			Wait(Number(arg));
			return true;
		case "click":
			GameObject target = FindActive(arg);
			if(target == null) {
				Console.WriteLine("no active object " + arg);
				return true;
			}
			Engine.Click(target);
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			break;
		case "axis":
			Input.SetAxis("Horizontal", Mathf.Clamp(Number(arg), -1f, 1f));
			return true;
		case "tilt":
			Input.acceleration = new Vector3(Number(arg), 0f, 0f);
			return true;
		case "swipe":
			Swipe(arg);
			Wait(3 * FrameTime);
			return true;
		case "tap":
			string[] xy = arg.Split(' ');
			Input.Click(Number(xy[0]), Number(xy[1]));
			break;
		case "pause":
			Engine.ApplicationPause(true);
			break;
		case "resume":
			Engine.ApplicationPause(false);
			break;
		case "show":
			Console.WriteLine(Show(arg));
			return true;
		default:
			return false;
		}
		Wait(FrameTime);
		return true;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>S seconds of frames at 60 frames a second, until the game quits.</summary>
	public static void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		for(int i = 0; i < frames && !Application.quitRequested; i++)
			Engine.Step(FrameTime);
	}

	static void Swipe(string direction)
	{
		Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
		Vector2 move = direction == "up" ? new Vector2(0, 200) : direction == "down" ? new Vector2(0, -200) :
			direction == "left" ? new Vector2(-200, 0) : new Vector2(200, 0);
		Input.QueueTouches(new Touch { position = start, phase = TouchPhase.Began });
		Input.QueueTouches(new Touch { position = start + move * 0.5f, deltaPosition = move * 0.5f, phase = TouchPhase.Moved });
		Input.QueueTouches(new Touch { position = start + move, deltaPosition = move * 0.5f, phase = TouchPhase.Ended });
	}

	/// <summary>Whether the object's path ends with these names, each an ancestor of the next.</summary>
	static bool Matches(GameObject go, string path)
	{
		string[] names = path.Split('/');
		if(go.name != names[names.Length - 1])
			return false;
		Transform t = go.transform.parent;
		for(int i = names.Length - 2; i >= 0; i--) {
			while(t != null && t.name != names[i])
				t = t.parent;
			if(t == null)
				return false;
			t = t.parent;
		}
		return true;
	}

	/// <summary>The active object of that name or path, else null.</summary>
	public static GameObject FindActive(string path)
	{
		foreach(GameObject go in Engine.Objects())
			if(go.activeInHierarchy && Matches(go, path))
				return go;
		return null;
	}

	/// <summary>The active object of that name or path, else the first inactive one.</summary>
	public static GameObject Find(string path)
	{
		GameObject active = FindActive(path);
		if(active != null)
			return active;
		foreach(GameObject go in Engine.Objects())
			if(Matches(go, path))
				return go;
		return null;
	}

	/// <summary>The object's active state, world position, label text, playing clips, and sound with its volume.</summary>
	public static string Show(string path)
	{
		GameObject go = Find(path);
		if(go == null)
			return path + ": not found";
		string text = path + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + go.transform.position;
		UILabel label = go.GetComponent<UILabel>();
		if(label != null)
			text += ", text \"" + label.text + "\"";
		Animation animation = go.GetComponent<Animation>();
		if(animation != null)
			foreach(AnimationState state in animation)
				if(state.enabled)
					text += ", playing clip " + state.name + " at speed " + state.speed.ToString("0.###", CultureInfo.InvariantCulture);
		AudioSource sound = go.GetComponent<AudioSource>();
		if(sound != null && sound.clip != null)
			text += ", sound " + sound.clip.name + (sound.isPlaying ? " playing" : " not playing") + " at volume " + sound.volume.ToString("0.###", CultureInfo.InvariantCulture);
		return text;
	}
}
