using UnityEngine;
using DG.Tweening;

/// <summary>
/// The random character tile in the character list; a click passes to its scroll view.
/// </summary>
public class RandomCharItem : MonoBehaviour {
	public RoleScrollView roleScrollView;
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
		roleScrollView.OnSelectRandom();
	}
}
