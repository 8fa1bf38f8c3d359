using UnityEngine;

public class ReviveBehaviour : MonoBehaviour {
	public UISprite filledSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Percent is a 0 to 1 fill fraction for the sprite.
	/// </summary>
	public void SetPercent(float percent)
	{
		filledSprite.fillAmount = percent;
	}
}
