/*
 * Pressing the C key in any frame calls UserData.Clear.
 */
using UnityEngine;

public class AppDebug : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.C))
		{
			UserData.Clear();
		}
	}
}
