using UnityEngine;
using DG.Tweening;

/// <summary>
/// Score text such as "+2" that rises and fades, then goes back to its pool.
/// </summary>
public class TextEffect : MonoBehaviour {
	public UILabel label;
	public void Play(Vector3 pos, string text)
	{
		label.text = text;
		label.color = Color.white;
		gameObject.SetActive(true);
		transform.localPosition = pos;
		DOTween.To(() => {
			return transform.localPosition;
		}, x => {
			transform.localPosition = x;
		}, pos + Vector3.up, 1f);
		DOTween.ToAlpha(() => {
			return label.color;
		}, x => {
			label.color = x;
		}, 0, 1f)
			.OnComplete(delegate {
				ResetTextEffect();
			});
	}
	public void ResetTextEffect()
	{
		gameObject.SetActive(false);
		GamePlay.Instance.GetTextEffectPool().RecycleObject(gameObject);
	}
}
