/*
 * One cell of the character list. SetID picks its icon and UpdateBehaviour shows the lock overlay
 * from UserData. A click buys a locked character for 150 money or passes selection on to
 * RoleScrollView.
 */
using UnityEngine;

public class CharItem : MonoBehaviour
{
	/// <summary>
	/// Indexed by character id. The array size is UserData.CharNum, so the 19 entries must match
	/// that count or the code does not compile.
	/// </summary>
	public static readonly string[] IconNames = new string[UserData.CharNum]
	{
		"role1", "role2", "role3", "role4", "role5", "role6", "role7", "role8", "role9", "role10",
		"role11", "role12", "role13", "role14", "role15", "role16", "role17", "role18", "role19"
	};

	public RoleScrollView roleScrollView;

	public UISprite bgSprite;

	public GameObject selected;

	public GameObject locked;

	public UISprite icon;

	/// <summary>
	/// Stays -1 until SetID runs, and SetID must come before any lock check or click.
	/// </summary>
	private int id = -1;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetID(int id)
	{
		this.id = id;
		icon.spriteName = IconNames[id];
	}

	public void SetThemeColor(Color color)
	{
		bgSprite.color = color;
	}

	public void UpdateBehaviour()
	{
		if (UserData.IsCharLocked(id))
		{
			locked.SetActive(true);
		}
		else
		{
			locked.SetActive(false);
		}
	}

	public void ShowSelected()
	{
		selected.SetActive(true);
	}

	public void HideSelected()
	{
		selected.SetActive(false);
	}

	public void OnClickItem()
	{
		if (UserData.IsCharLocked(id))
		{
			// ConsumeMoney reports whether the spend happened. On success the character is
			// unlocked, the overlay hides and the window's money display refreshes.
			if (UserData.ConsumeMoney(150))
			{
				UserData.SetCharState(id, false);
				UpdateBehaviour();
				SkinWindow.Instance.ShowMoney(false);
				SkinWindow.Instance.ShowUnlockSuccess();
			}
			else
			{
				SkinWindow.Instance.ShowNotEnoughMoney();
			}
		}
		else
		{
			// Unlocked characters are selected, not bought.
			roleScrollView.OnSelect(id);
		}
	}
}
