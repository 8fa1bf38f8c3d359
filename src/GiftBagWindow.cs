using UnityEngine;

public class GiftBagWindow : MonoBehaviour
{
	public static GiftBagWindow Instance = null;

	public GameObject panel;

	private uiTools.Callback okCallback;

	private uiTools.Callback closeCallback;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the gift; ok runs when it is taken, close whenever the window closes.
	/// </summary>
	public static void Show(uiTools.Callback ok, uiTools.Callback close)
	{
		Instance.okCallback = ok;
		Instance.closeCallback = close;
		Instance.panel.SetActive(true);
	}

	public void OnClickOk()
	{
		if (okCallback != null)
		{
			okCallback();
		}
		OnClickClose();
	}

	public void OnClickClose()
	{
		panel.SetActive(false);
		if (closeCallback != null)
		{
			closeCallback();
		}
	}
}
