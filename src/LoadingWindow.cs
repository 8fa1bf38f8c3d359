using UnityEngine;

public class LoadingWindow : MonoBehaviour
{
	public static LoadingWindow Instance = null;

	public GameObject panel;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the loading panel for a second.
	/// </summary>
	public static void Show()
	{
		Instance.panel.SetActive(true);
		AppMain.AddInvokeFunc(1f, delegate
		{
			Instance.panel.SetActive(false);
		});
	}
}
