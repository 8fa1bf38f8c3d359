/*
 * Drives a mesh's _Color. SetColor stores a base colour and cancels any running flash. Shine jumps
 * to 1.6 times the base and fades back over one second with DOTween.
 */
using DG.Tweening;
using UnityEngine;

public class ColorAgent : MonoBehaviour
{
	private const float ColorScale = 1.6f;

	private const float ShineTime = 1f;

	public MeshRenderer renderer;

	private Color color = Color.white;

	private Color currentColor = Color.white;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Shine()
	{
		// Alpha is untouched, and channels can exceed 1; for example, 0.8 becomes 1.28.
		currentColor.r = color.r * ColorScale;
		currentColor.g = color.g * ColorScale;
		currentColor.b = color.b * ColorScale;
		UpdateColor(currentColor);
		DOTween.To(() => currentColor, delegate(Color x)
		{
			currentColor = x;
			UpdateColor(currentColor);
		}, color, ShineTime).SetTarget(gameObject);
	}

	public void SetColor(Color color)
	{
		this.color.r = color.r;
		this.color.g = color.g;
		this.color.b = color.b;
		// Tweens are tagged with the game object, so this Kill stops a flash before it can
		// overwrite the new colour.
		DOTween.Kill(gameObject);
		UpdateColor(this.color);
	}

	public void UpdateColor(Color color)
	{
		renderer.material.SetColor("_Color", color);
	}
}
