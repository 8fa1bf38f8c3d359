using UnityEngine;

/// <summary>
/// The back key: no window registers a handler of its own, so it quits the game.
/// </summary>
public class BackKeyManager
{
	public static void callEvent()
	{
		Application.Quit();
	}
}
