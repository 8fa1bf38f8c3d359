/*
 * Animates a UIWidget's width and height as a Vector2 through TweenVec2's value property, using
 * the widget found on the same GameObject.
 */
using UnityEngine;

public class TweenWH : TweenVec2
{
	UIWidget widget;
	public static TweenWH Add(GameObject g, float duration, Vector2 to)
	{
		return Add<TweenWH>(g, duration, to);
	}

	public static TweenWH Add(GameObject g, float duration, int width, int height)
	{
		return Add<TweenWH>(g, duration, width, height);
	}

	protected UIWidget GetWidget()
	{
		if (widget == null) {
			widget = GetComponent<UIWidget>();
		}
		return widget;
	}

	/// <summary>
	/// The setter truncates toward zero, so 120.8 becomes width 120.
	/// </summary>
	public override Vector2 value
	{
		get
		{
			UIWidget wgt = GetWidget();
			return new Vector2(wgt.width, wgt.height);
		}
		set
		{
			UIWidget wgt = GetWidget();
			wgt.width = (int)value.x;
			wgt.height = (int)value.y;
		}
	}
}
