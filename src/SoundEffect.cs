using UnityEngine;

public class SoundEffect : MonoBehaviour
{
	public AudioSource audioSource;

	private bool isPlaying;

	private void Update()
	{
		// Returns the effect to the pool on the first frame after its clip ends.
		if (isPlaying && !audioSource.isPlaying)
		{
			isPlaying = false;
			ResetSoundEffect();
		}
	}

	public void Play(AudioClip clip)
	{
		gameObject.SetActive(true);
		audioSource.clip = clip;
		audioSource.Play();
		isPlaying = true;
	}

	public void ResetSoundEffect()
	{
		gameObject.SetActive(false);
		SoundMgr.Instance.GetSoundEffectPool().RecycleObject(gameObject);
	}
}
