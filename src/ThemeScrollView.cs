using UnityEngine;

/// <summary>
/// The list of themes; its random tile makes each replay and launch pick an owned theme.
/// </summary>
public class ThemeScrollView : MonoBehaviour {
	public RandomThemeItem randomThemeItem;
	void Start () {
		if (UserData.IsRandomTheme()) {
			randomThemeItem.ShowSelected();
		} else {
			randomThemeItem.HideSelected();
		}
	}
	public void OnSelectRandom() {
		UserData.SetRandomTheme(true);
		randomThemeItem.ShowSelected();
	}
}
