// Stand-in for NGUI (the UI plug-in): widgets that hold what they would show, and the two tweens
// that the scripts drive. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width, height;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once }
	public Style style;
	public float duration = 1;
	public bool ignoreTimeScale = true;
	private float factor;

	public void PlayForward()
	{
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = 0;
		Sample(0);
	}

	protected void Update()
	{
		factor = Mathf.Min(1, factor + (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration);
		Sample(factor);
		if (factor >= 1) enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) => transform.localEulerAngles = Vector3.Lerp(from, to, factor);
}
