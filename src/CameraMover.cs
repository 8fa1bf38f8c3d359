using UnityEngine;

public class CameraMover : MonoBehaviour
{
	public Camera camera;

	public void InitCamera()
	{
		TweenPosition component = base.gameObject.GetComponent<TweenPosition>();
		// Starting from the current local position avoids a jump if a tween is already running.
		component.from = base.transform.localPosition;
		component.to = new Vector3(0f, 3f, -13f);
		component.duration = 0.5f;
		component.ResetToBeginning();
		component.PlayForward();
	}

	public void MoveUp(float dis)
	{
		TweenPosition component = base.gameObject.GetComponent<TweenPosition>();
		component.from = base.transform.localPosition;
		// Moves relative to where the camera is now, so repeated calls stack, e.g. 3 calls of 1
		// rise by 3.
		component.to = component.from + Vector3.up * dis;
		component.duration = 0.3f;
		component.ResetToBeginning();
		component.PlayForward();
	}
}
