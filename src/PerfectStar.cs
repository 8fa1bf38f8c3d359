/*
 * Plays a pooled particle burst at a world position. After one second it stops, hides itself and
 * returns to the PerfectStar pool.
 */
using UnityEngine;
using System.Collections;

public class PerfectStar : MonoBehaviour {
	public ParticleSystem ps;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
  public void Play(Vector3 pos)
  {
    gameObject.SetActive(true);
    gameObject.transform.position = pos;
		// Rotates the particle system -90° about x.
		gameObject.transform.localEulerAngles = new Vector3 (-90, 0, 0);
    ps.Play();
		StartCoroutine("WaitAndDestroy");
  }
	public IEnumerator WaitAndDestroy() {
		yield return new WaitForSeconds (1f);
    ResetPerfectStar();
	}
  public void ResetPerfectStar()
  {
    ps.Stop();
    gameObject.SetActive(false);
    GamePlay.Instance.GetPerfectStarPool().RecycleObject(gameObject);
  }
}
