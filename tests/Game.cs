using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh scene and fresh saved data, drives the game with the
/// example's commands and reads what it printed.</summary>
public abstract class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "toonplane-test-" + Guid.NewGuid() + ".txt");

	protected Game()
	{
		Console.SetOut(output);
		Fresh(RuntimePlatform.LinuxPlayer);
	}

	/// <summary>A new run of the game on the same saved data, as a user starting it again.</summary>
	protected void Fresh(RuntimePlatform platform)
	{
		Engine.Reset();
		PlayerPrefs.path = prefsFile;
		typeof(PlayerData).GetField("thisPointer", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		UnityEngine.Random.seed = 7;
		Application.platform = platform;
	}

	protected static void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	protected void Start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		Fresh(platform);
		GameScene.Build();
		Run("wait 0.5");
	}

	protected static void Run(params string[] lines)
	{
		foreach(string line in lines)
			Assert.True(Commands.Run(line), line);
	}

	protected string Output { get { return output.ToString(); } }
	protected static PlayerData Data { get { return PlayerData.GetInstance(); } }
	protected static GameObject Obj(string path) { return Commands.Find(path); }
	protected static bool Active(string path) { GameObject go = Commands.FindActive(path); return go != null; }
	protected static string Text(string path) { return Obj(path).GetComponent<UILabel>().text; }
	protected static T Script<T>(string path) where T : Component { return Obj(path).GetComponent<T>(); }
	protected static ToonPlane Plane { get { return Script<ToonPlane>("player"); } }

	/// <summary>From the main screen into a flying race (the intro takes 2 s).</summary>
	protected void Fly()
	{
		Run("click buttonFly", "wait 5.2");
		Assert.True(Active("sceneFly"));
		Run("wait 2.2");
		Assert.True(Plane.mStartFly);
	}

	/// <summary>A course piece from Resources placed ahead of the plane, beside the course.</summary>
	protected static GameObject Ahead(string resource, float x, float dz)
	{
		Vector3 at = Obj("player").transform.position + new Vector3(x, 0, dz);
		GameObject piece = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(resource), at, Quaternion.identity);
		piece.SetActive(true);
		return piece;
	}

	protected static int Count(string name)
	{
		return System.Array.FindAll(Engine.Objects(), go => go.name == name && go.activeInHierarchy).Length;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Engine.exceptions);
		File.Delete(prefsFile);
	}
}
