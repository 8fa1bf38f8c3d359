/*
 * Moves the camera object with its TweenPosition. InitCamera glides to a fixed spot in 0.5 s, and
 * MoveUp raises it by dis in 0.3 s.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour
{
	public Camera camera;

	public void InitCamera()
	{
		TweenPosition tween = gameObject.GetComponent<TweenPosition>();
		tween.from = transform.localPosition;
		tween.to = new Vector3(0f, 3f, -13f);
		tween.duration = 0.5f;
		// Reset before playing so the tween restarts from the new from value.
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	public void MoveUp(float dis)
	{
		TweenPosition tween = gameObject.GetComponent<TweenPosition>();
		tween.from = transform.localPosition;
		tween.to = tween.from + Vector3.up * dis;
		tween.duration = 0.3f;
		tween.ResetToBeginning();
		tween.PlayForward();
	}
}
