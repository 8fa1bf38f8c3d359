/*
 * Keeps ad-related state behind a static Instance set in Awake. ShowFullScreenAds stores a close
 * callback and immediately calls OnFullScreenAdsClose, which restores Time.timeScale and runs it.
 * RemoveAds records the choice in UserData before hiding ads.
 */
using System;
using UnityEngine;

public class AdsMgr : MonoBehaviour
{
	public static AdsMgr Instance = null;
	public static bool showGift;
	private Action closeCb;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Any value other than "0" turns showGift on. Start passes "0", so it begins off.
	/// </summary>
	private void Hei_CallBack(string num)
	{
		print("num====" + num);
		if (num == "0")
		{
			showGift = false;
		}
		else
		{
			showGift = true;
		}
	}

	private void Start()
	{
		Hei_CallBack("0");
	}

	private void Update()
	{
	}

	public void RemoveAds()
	{
		Debug.Log("RemoveAds");
		UserData.SetAdsState(false);
		HideBanner();
		HideFullScreenAds();
	}

	private void OnReviveByAds_CallBack(string num)
	{
		if (num == "0")
		{
			OnFullScreenAdsClose();
		}
	}

	public void ShowFullScreenAds(Action closeCb = null)
	{
		// The callback is not cleared after it runs, so a later OnFullScreenAdsClose or
		// OnReviveByAds_CallBack("0") runs it again.
		this.closeCb = closeCb;
		OnFullScreenAdsClose();
	}

	public void OnFullScreenAdsClose()
	{
		// With no callback stored, timeScale is left unchanged.
		if (this.closeCb != null)
		{
			// The game's clock runs again once the ad is closed, then the callback runs.
			Time.timeScale = 1f;
			this.closeCb();
		}
	}

	public void HideFullScreenAds()
	{
		Debug.Log("HideFullScreenAds");
	}

	public void ShowBanner()
	{
		Debug.Log("ShowBanner");
	}

	public void HideBanner()
	{
		Debug.Log("HideBanner");
	}
}
