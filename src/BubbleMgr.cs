/*
 * Spawns pooled bubble effects at random intervals and random positions around the centre.
 */
using UnityEngine;

public class BubbleMgr : MonoBehaviour
{
	public static BubbleMgr Instance = null;

	public BubbleEffect bubbleEffectTemp;

	public Transform bubbleEffectRoot;

	private BubbleEffectPool bubbleEffectPool;

	private float time;

	private float maxTime = 1f;

	private void Awake()
	{
		Instance = this;
		// The pool is built in Awake so it exists before any effect recycles itself.
		bubbleEffectPool = new BubbleEffectPool(bubbleEffectTemp, 5);
	}

	private void Start()
	{
	}

	public BubbleEffectPool GetBubbleEffectPool()
	{
		return bubbleEffectPool;
	}

	private void Update()
	{
		time += Time.deltaTime;
		if (time > maxTime)
		{
			time = 0f;
			// The next gap is random between 0.2 and 2 seconds. The first spawn waits just over 1
			// second.
			maxTime = Random.Range(0.2f, 2f);
			Vector2 pos = Random.insideUnitCircle * 5f;
			// Resamples until both |x| and |y| are at least 2, which keeps bubbles out of a
			// cross-shaped band. For example, (3, 1.5) is rejected.
			while (Mathf.Abs(pos.x) < 2f || Mathf.Abs(pos.y) < 2f)
			{
				pos = Random.insideUnitCircle * 5f;
			}
			BubbleEffect bubble = bubbleEffectPool.GetOne();
			// The circle's y becomes world z, so bubbles sit on the y = 0 plane.
			bubble.Play(new Vector3(pos.x, 0f, pos.y));
		}
	}
}
