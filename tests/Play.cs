using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene and plays it as a player would.
/// </summary>
static class Play
{
	public static StringWriter Out;

	public static Scene Launch(bool fresh = true, int seed = 0)
	{
		if (fresh) PlayerPrefs.DeleteAll();
		Console.SetOut(Out = new StringWriter());
		UnityEngine.Random.InitState(seed);
		return Scene.Load();
	}

	public static Role Role => GamePlay.Instance.GetRole();

	public static CubeObj[] Swinging => UnityEngine.Object.FindObjectsOfType<CubeObj>().Where(c => c.IsMoving()).ToArray();

	/// <summary>
	/// Taps once the role stands and the cube coming at its height is 35 degrees from it, until a landing scores or a hit ends the round.
	/// </summary>
	public static void Land(Scene s)
	{
		string score = s.menu.scoreLabel.text;
		while (score == s.menu.scoreLabel.text && !s.resultPanel.activeSelf)
		{
			float y = Role.transform.position.y;
			bool standing = Math.Abs(Role.GetComponent<Rigidbody>().velocity.y) < 0.5f && Math.Abs(y - Math.Round(y)) < 0.05f;
			CubeObj next = Swinging.FirstOrDefault(c => Math.Abs(c.transform.localPosition.y - Math.Round(y)) < 0.1f);
			s.Do(standing && next != null && Math.Abs(180 - next.GetDegree()) <= 35 ? "tap" : "wait 0.03");
		}
	}

	public static void Die(Scene s)
	{
		while (!s.resultPanel.activeSelf) Engine.Step();
	}

	/// <summary>
	/// Plays without tapping, reviving after each hit, until the condition holds.
	/// </summary>
	public static void ReviveUntil(Scene s, Func<bool> done)
	{
		for (int frame = 0; frame < 3000 && !done(); frame++) s.Do(s.revivePanel.activeSelf ? "revive" : "wait 0.03");
	}
}
