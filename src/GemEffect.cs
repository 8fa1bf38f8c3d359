/*
 * Flies a gem sprite in two stages: it pops out from `from` to `pass` while scaling up from zero,
 * then after `delay` it accelerates to `to` while shrinking back to zero. The object is then
 * destroyed, not pooled.
 */
using UnityEngine;
using DG.Tweening;

public class GemEffect : MonoBehaviour {
	public UISprite gemSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Play(Vector3 from, Vector3 pass, Vector3 to, float delay, Color color)
	{
		gemSprite.color = color;
		gameObject.SetActive(true);
		gameObject.transform.localScale = Vector3.zero;
		gameObject.transform.localPosition = from;
		DOTween.To(() => {
			return this.transform.localPosition;
		},x => {
			this.transform.localPosition = x;
		}, pass, Random.Range(0.3f, 0.4f))
			.SetEase(Ease.OutSine).OnComplete(delegate {
				DOTween.To(() => {
					return this.transform.localPosition;
				},x => {
					this.transform.localPosition = x;
				}, to, 0.8f).SetDelay(delay)
					.SetEase(Ease.InQuart).OnComplete(delegate {
						// Only the position tween ends the effect; the scale tween just runs
						// alongside it.
						ResetGemEffect();
					});
			});

		DOTween.To(() => {
			return this.transform.localScale;
		},x => {
			this.transform.localScale = x;
		}, Vector3.one, Random.Range(0.3f, 0.4f))
			.SetEase(Ease.OutSine).OnComplete(delegate 
			                                  {
				DOTween.To(() => {
					return this.transform.localScale;
				},x => {
					this.transform.localScale = x;
				}, Vector3.zero, 0.8f).SetDelay(delay)
					.SetEase(Ease.InQuart);
			});
	}
	public void ResetGemEffect()
	{
		gameObject.SetActive(false);
		// The object is already inactive; it is destroyed half a second later.
		Destroy(gameObject, 0.5f);
	}
}
