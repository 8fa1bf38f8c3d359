/*
 * Random-theme entry in the theme list: shows or hides its selection mark, takes the theme colour,
 * and passes clicks to its ThemeScrollView.
 */
using UnityEngine;
using DG.Tweening;

public class RandomThemeItem : MonoBehaviour {
	public ThemeScrollView themeScrollView;
	public GameObject selected;
	public UISprite bgSprite;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	public void ShowSelected() {
		selected.SetActive(true);
	}
	public void HideSelected() {
		selected.SetActive(false);
	}
	public void SetThemeColor(Color color) {
		bgSprite.color = color;
	}
	public void OnClickItem() {
		themeScrollView.OnSelectRandom();
	}
}
