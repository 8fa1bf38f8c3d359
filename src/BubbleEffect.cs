/*
 * A pooled particle effect: Play parents it under BubbleMgr's root, moves it and starts it, and
 * Update returns it to the pool once the particles stop.
 */
using UnityEngine;

public class BubbleEffect : MonoBehaviour
{
	public ParticleSystem ps;

	private bool isPlaying;

	private void Start()
	{
	}

	private void Update()
	{
		// The flag makes the effect recycle only once per Play.
		if (isPlaying && !ps.isPlaying)
		{
			isPlaying = false;
			ResetBubbleEffect();
		}
	}

	public void Play(Vector3 pos)
	{
		transform.parent = BubbleMgr.Instance.bubbleEffectRoot;
		transform.position = pos;
		gameObject.SetActive(true);
		ps.Play();
		isPlaying = true;
	}

	public void ResetBubbleEffect()
	{
		gameObject.SetActive(false);
		BubbleMgr.Instance.GetBubbleEffectPool().RecycleObject(gameObject);
	}
}
