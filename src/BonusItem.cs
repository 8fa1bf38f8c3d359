/*
 * Shows one bonus cell in one of three states. Each state turns on exactly one of three child
 * objects and tints the day label to match.
 */
using UnityEngine;

public class BonusItem : MonoBehaviour
{
	/// <summary>
	/// Colours are 0–255 channel values divided by 255: grey for already, orange for normal, teal
	/// for cannot.
	/// </summary>
	public static readonly Color alreadyColor = new Color(181f / 255f, 181f / 255f, 181f / 255f);

	public static readonly Color normalColor = new Color(1f, 197f / 255f, 89f / 255f);

	public static readonly Color cannotColor = new Color(136f / 255f, 204f / 255f, 201f / 255f);

	public GameObject already;

	public GameObject normal;

	public GameObject cannot;

	public UILabel dayLabel;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetState(BonusState state)
	{
		// A state outside these three cases leaves the objects and the label unchanged.
		switch (state)
		{
		case BonusState.Already:
			already.SetActive(true);
			normal.SetActive(false);
			cannot.SetActive(false);
			dayLabel.color = alreadyColor;
			break;
		case BonusState.Normal:
			already.SetActive(false);
			normal.SetActive(true);
			cannot.SetActive(false);
			dayLabel.color = normalColor;
			break;
		case BonusState.Cannot:
			already.SetActive(false);
			normal.SetActive(false);
			cannot.SetActive(true);
			dayLabel.color = cannotColor;
			break;
		}
	}
}
