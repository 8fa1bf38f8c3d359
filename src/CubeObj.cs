/*
 * A pooled cube that swings around its y axis with TweenRotation, from a start angle to 180
 * degrees at a given speed, placed at a height above a fixed origin. It can be stopped, read or
 * set by angle, and it forwards colour and flashing to its ColorAgent.
 */
using UnityEngine;

public class CubeObj : MonoBehaviour
{
	public CubeObjPool objPool;

	private static Vector3 origin = new Vector3(0f, 0f, 9f);

	private TweenRotation tr;

	private bool isMoving;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Show(float degree, float speed, float z)
	{
		// The z argument sets height along y, not depth.
		transform.localPosition = origin + Vector3.up * z;
		TweenRotation tween = gameObject.GetComponent<TweenRotation>();
		tween.enabled = true;
		// Makes the swing follow Time.timeScale.
		tween.ignoreTimeScale = false;
		tween.from = Vector3.up * degree;
		tween.to = Vector3.up * 180f;
		// The duration is the angle distance divided by speed; for example, starting at 90 with
		// speed 45 gives 2 seconds. Speed must be non-zero.
		tween.duration = Mathf.Abs(degree - 180f) / speed;
		tween.style = UITweener.Style.Once;
		tween.PlayForward();
		tween.ResetToBeginning();
		// isMoving stays true after the tween ends; only Stop clears it.
		isMoving = true;
	}

	public void Stop()
	{
		TweenRotation tween = gameObject.GetComponent<TweenRotation>();
		tween.enabled = false;
		isMoving = false;
	}

	public bool IsMoving()
	{
		return isMoving;
	}

	public void ResetCubeObj()
	{
		gameObject.SetActive(false);
		objPool.RecycleObject(gameObject);
	}

	public void Shine()
	{
		gameObject.GetComponent<ColorAgent>().Shine();
	}

	public float GetDegree()
	{
		// Unity reports this angle in the range 0 to 360.
		return transform.localEulerAngles.y;
	}

	public void SetDegree(float degree)
	{
		transform.localEulerAngles = Vector3.up * degree;
	}

	public void SetColor(Color color)
	{
		gameObject.GetComponent<ColorAgent>().SetColor(color);
	}
}
