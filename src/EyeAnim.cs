/*
 * Nudges one or two eye objects to a small random offset from their starting positions, tweening
 * each over 0.3 s with an ease-in.
 */
using DG.Tweening;
using UnityEngine;

public class EyeAnim : MonoBehaviour
{
	public GameObject eye1;

	public GameObject eye2;

	private Vector3 eye1OriginPos;

	private Vector3 eye2OriginPos;

	/// <summary>
	/// Origins are captured once, so repeated calls offset from the rest position instead of
	/// drifting.
	/// </summary>
	private void Awake()
	{
		if (eye1 != null)
		{
			eye1OriginPos = eye1.transform.localPosition;
		}
		if (eye2 != null)
		{
			eye2OriginPos = eye2.transform.localPosition;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void ActionEye()
	{
		// One shared offset of up to 0.1 in x and y makes both eyes move the same way, while z
		// stays at its origin.
		Vector2 offset = Random.insideUnitCircle * 0.1f;
		if (eye1 != null)
		{
			Vector3 p = eye1OriginPos + new Vector3(offset.x, offset.y, 0f);
			DOTween.To(() => eye1.transform.localPosition, delegate(Vector3 x)
			{
				eye1.transform.localPosition = x;
			}, p, 0.3f).SetEase(Ease.InSine);
		}
		if (eye2 != null)
		{
			Vector3 p2 = eye2OriginPos + new Vector3(offset.x, offset.y, 0f);
			DOTween.To(() => eye2.transform.localPosition, delegate(Vector3 x)
			{
				eye2.transform.localPosition = x;
			}, p2, 0.3f).SetEase(Ease.InSine);
		}
	}
}
