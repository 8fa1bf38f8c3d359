/*
 * Gives Time.realtimeSinceStartup as a double, in seconds.
 */
using UnityEngine;

public class Constance
{
	public static double GetCurrentTime()
	{
		return Time.realtimeSinceStartup;
	}
}
