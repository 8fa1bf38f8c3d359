/*
 * Plays five fixed clips through pooled SoundEffects. Awake builds the pool from soundEffectTemp,
 * so that template must be set first. Each Play call takes one effect from the pool, and the
 * effect returns itself once its clip stops.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
	public static SoundMgr Instance = null;

	public SoundEffect soundEffectTemp;

	public AudioClip jumpClip;

	public AudioClip landClip;

	public AudioClip perfectClip;

	public AudioClip deathClip;

	public AudioClip rewardClip;

	private SoundEffectPool soundEffectPool;

	private void Awake()
	{
		Instance = this;
		soundEffectPool = new SoundEffectPool(soundEffectTemp, 5);
	}

	public SoundEffectPool GetSoundEffectPool()
	{
		return soundEffectPool;
	}

	public void PlayJumpSound()
	{
		soundEffectPool.GetOne().Play(jumpClip);
	}

	public void PlayLandSound()
	{
		soundEffectPool.GetOne().Play(landClip);
	}

	public void PlayPerfectSound()
	{
		soundEffectPool.GetOne().Play(perfectClip);
	}

	public void PlayDeathSound()
	{
		soundEffectPool.GetOne().Play(deathClip);
	}

	public void PlayRewardSound()
	{
		soundEffectPool.GetOne().Play(rewardClip);
	}
}
