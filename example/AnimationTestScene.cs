using UnityEngine;
using static Kit;

/// <summary>The animation test screen: a character whose Animation has every clip that
/// PlayerAnimationTest names, and the test script that lays out a button for each.</summary>
public static class AnimationTestScene
{
	public static readonly string[] ClipNames = { "run", "jump", "jumpfall", "jumpland", "attack", "attackSlash", "attackStab",
		"casting", "death", "hit1", "hit2", "idle", "victory", "sitDown", "sitGetup", "sitIdle" };

	public static void Build()
	{
		GameObject root = Obj("animationTest", null);
		// The prefab: kept under an inactive root, and spawned by the test script.
		GameObject character = Obj("character", Obj("prefabs", null));
		Clips(character, 1.5f, ClipNames)["run"].wrapMode = WrapMode.Loop;
		root.AddComponent<PlayerAnimationTest>().m_playerPrefab = character;
		root.SetActive(true);
	}
}
