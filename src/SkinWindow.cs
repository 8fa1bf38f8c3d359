/*
 * Shows and hides the skin panel, and on each change sets the visible money label directly.
 * ShowTip shows a tip for 1.5 seconds, counted in unscaled time so the tip still hides while the
 * game's time scale is zero. A new tip restarts the count.
 */
using UnityEngine;

/// <summary>
/// The window of characters and themes, with its own money label and a short tip line.
/// </summary>
public class SkinWindow : MonoBehaviour {
	public static SkinWindow Instance = null;
	public GameObject panel;
	public MoneyBehaviour moneyBehaviour;
	public UILabel tipLabel;
	private const float TipTime = 1.5f;
	private float tipLeft = 0;
	void Awake () {
		Instance = this;
	}
	void Update () {
		if (tipLabel.gameObject.activeSelf) {
			tipLeft -= Time.unscaledDeltaTime;
			if (tipLeft <= 0) {
				tipLabel.gameObject.SetActive(false);
			}
		}
	}
	public void Show() {
		panel.SetActive(true);
		ShowMoney(true);
	}
	public void Hide() {
		panel.SetActive(false);
		MenuWindow.Instance.ShowMoney(true);
	}
	public void ShowMoney(bool direct) {
		moneyBehaviour.ChangeTo(UserData.GetMoney(), direct);
	}
	public void ShowUnlockSuccess() {
		ShowTip("Unlocked!");
	}
	public void ShowNotEnoughMoney() {
		ShowTip("Not enough gems");
	}
	void ShowTip(string text) {
		tipLabel.text = text;
		tipLeft = TipTime;
		tipLabel.gameObject.SetActive(true);
	}
}
