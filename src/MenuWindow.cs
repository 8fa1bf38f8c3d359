/*
 * Drives the main screen. Start fills the score, money, best and background colour from saved
 * data, and Update counts the revive offer down over five seconds of scaled time. ShowResult opens
 * the result and revive panels together and restarts that countdown. Replay and revive both close
 * the panels through HideResult before handing control to GamePlay, and revive passes its resume
 * steps as the callback of ShowFullScreenAds.
 */
using UnityEngine;

/// <summary>
/// The main screen: score, best, money, the play button and the result with its revive offer.
/// </summary>
public class MenuWindow : MonoBehaviour {
	public static MenuWindow Instance = null;
	public GameObject menuPanel;
	public GameObject resultPanel;
	public GameObject revivePanel;
	public UILabel scoreLabel;
	public UILabel bestLabel;
	public UISprite bgSprite;
	public MoneyBehaviour moneyBehaviour;
	public ReviveBehaviour reviveBehaviour;
	public GemEffect gemEffectTemp;
	private const float ReviveTime = 5f;
	private float reviveLeft = 0;
	void Awake () {
		Instance = this;
	}
	void Start () {
		ShowScore(0);
		ShowMoney(true);
		bestLabel.text = UserData.GetHighestScore().ToString();
		SetThemeColor(UserData.GetThemeColor(UserData.GetCurrentSelectedThemeID()));
	}
	void Update () {
		// The revive offer counts down from full to empty, then goes away.
		if (revivePanel.activeSelf) {
			reviveLeft -= Time.deltaTime;
			// After 2 s the bar shows 3/5 = 0.6. Max keeps it at 0 rather than negative on the
			// frame the count passes zero.
			reviveBehaviour.SetPercent(Mathf.Max(reviveLeft / ReviveTime, 0));
			if (reviveLeft <= 0) {
				revivePanel.SetActive(false);
			}
		}
	}
	public void ShowScore(int score) {
		scoreLabel.text = score.ToString();
	}
	public void ShowMoney(bool direct) {
		moneyBehaviour.ChangeTo(UserData.GetMoney(), direct);
	}
	/// <summary>
	/// Counts the money up once the gems of ShowGemEffect have reached the label.
	/// </summary>
	public void WaitAndShowMoney() {
		AppMain.AddInvokeFunc(1.4f, delegate {
			ShowMoney(false);
		});
	}
	public void ShowGemEffect() {
		for (int i = 0; i < 5; i++) {
			GameObject go = Instantiate(gemEffectTemp.gameObject) as GameObject;
			go.transform.parent = gemEffectTemp.transform.parent;
			Vector2 pass = Random.insideUnitCircle * 100f;
			go.GetComponent<GemEffect>().Play(Vector3.zero, new Vector3(pass.x, pass.y, 0), moneyBehaviour.transform.localPosition, 0.05f * i, Color.white);
		}
	}
	public void SetThemeColor(Color color) {
		bgSprite.color = color;
	}
	public void ShowResult() {
		resultPanel.SetActive(true);
		bestLabel.text = UserData.GetHighestScore().ToString();
		if (UserData.HasAds()) {
			AdsMgr.Instance.ShowBanner();
		}
		reviveLeft = ReviveTime;
		reviveBehaviour.SetPercent(1);
		revivePanel.SetActive(true);
	}
	void HideResult() {
		resultPanel.SetActive(false);
		revivePanel.SetActive(false);
		AdsMgr.Instance.HideBanner();
	}
	public void OnClickPlay() {
		menuPanel.SetActive(false);
		GamePlay.Instance.GameStart();
	}
	public void OnClickReplay() {
		HideResult();
		// Reset runs before Start, and the result and revive panels are closed first so neither
		// stays over the new round.
		GamePlay.Instance.GameReset();
		GamePlay.Instance.GameStart();
	}
	public void OnClickRevive() {
		AdsMgr.Instance.ShowFullScreenAds(delegate {
			HideResult();
			GamePlay.Instance.Resume();
			GamePlay.Instance.Revive();
		});
	}
}
