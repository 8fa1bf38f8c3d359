/*
 * On Start, builds one CharItem per icon name from the inactive template, each tinted with the
 * selected theme's colour, then marks the selected tile. At most one tile is marked: the random
 * tile when random mode is on, otherwise the item whose index equals the saved character id.
 * OnSelect saves the id, turns random off, has GamePlay's role manager select that role and inits
 * it; OnSelectRandom only saves the flag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The list of characters: one CharItem per character plus the random tile.
/// </summary>
public class RoleScrollView : MonoBehaviour {
	public CharItem charItemTemp;
	public RandomCharItem randomCharItem;
	private List<CharItem> charItems = new List<CharItem>();
	void Start () {
		Color color = UserData.GetThemeColor(UserData.GetCurrentSelectedThemeID());
		for (int i = 0; i < CharItem.IconNames.Length; i++) {
			GameObject go = Instantiate(charItemTemp.gameObject) as GameObject;
			go.transform.parent = charItemTemp.transform.parent;
			go.SetActive(true);
			CharItem item = go.GetComponent<CharItem>();
			item.SetID(i);
			item.UpdateBehaviour();
			item.SetThemeColor(color);
			charItems.Add(item);
		}
		randomCharItem.SetThemeColor(color);
		ShowSelected();
	}
	void ShowSelected() {
		bool random = UserData.IsRandomChar();
		int id = UserData.GetCurrentSelectedCharID();
		for (int i = 0; i < charItems.Count; i++) {
			if (!random && i == id) {
				charItems[i].ShowSelected();
			} else {
				charItems[i].HideSelected();
			}
		}
		if (random) {
			randomCharItem.ShowSelected();
		} else {
			randomCharItem.HideSelected();
		}
	}
	public void OnSelect(int id) {
		UserData.SetRandomChar(false);
		UserData.SetCurrentSelectedCharID(id);
		ShowSelected();
		GamePlay.Instance.roleMgr.SelectRole(id);
		GamePlay.Instance.GetRole().Init();
	}
	public void OnSelectRandom() {
		UserData.SetRandomChar(true);
		ShowSelected();
	}
}
