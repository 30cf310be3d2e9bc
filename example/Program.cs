using System;
using System.IO;
using UnityEngine;

/// <summary>The host's part: builds the scene with blank placeholder art and runs it on the typed
/// commands of standard input, one a line. Arguments: Android (run as a phone), animation-test
/// (the animation test screen). TOONPLANE_PREFS, if set, is the saved-progress file.</summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("TOONPLANE_PREFS");
		if(!string.IsNullOrEmpty(prefs))
			PlayerPrefs.path = prefs;
		Engine.Reset();
		Application.platform = Array.Exists(args, a => a.Equals("Android", StringComparison.OrdinalIgnoreCase))
			? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		if(Array.Exists(args, a => a == "animation-test"))
			AnimationTestScene.Build();
		else
			GameScene.Build();
		// The scene's first frames, so that its scripts have started before the first command.
		Commands.Wait(0.1f);
		Console.WriteLine("Ready (" + Application.platform + "); saved progress: " + PlayerPrefs.path);

		string line;
		while(!Application.quitRequested && (line = Console.ReadLine()) != null) {
			if(line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			bool known;
			try {
				known = Commands.Run(line);
			}
			catch(Exception e) when(e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				known = false;
			}
			if(!known)
				Console.WriteLine("not understood: " + line.Trim());
		}
		PlayerPrefs.Save();
		return 0;
	}
}
