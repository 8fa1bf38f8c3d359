/*
 * These xunit scenarios cover the skins shop, random character and theme choices, ads and the
 * background-pause gift. Each one drives the scene through Scene.Do and checks UserData and the
 * Hud line.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void ALockedCharacterCosts150GemsAndAnUnlockedOneIsSelected()
	{
		Scene s = Play.Launch();
		UserData.SetMoney(100);
		s.Do("skins");
		// 100 gems are short of the 150 price, so the character stays locked and a tip shows.
		s.Do("char 3");
		Assert.Contains("tip Not enough gems", s.Hud());
		Assert.True(UserData.IsCharLocked(3));

		UserData.SetMoney(300);
		s.Do("close");
		s.Do("skins");
		s.Do("char 3");
		Assert.False(UserData.IsCharLocked(3));
		// 300 minus 150 leaves 150. The Hud money shows it only after a one second wait.
		Assert.Equal(150, UserData.GetMoney());
		Assert.Contains("tip Unlocked!", s.Hud());
		Assert.DoesNotContain("money 150", s.Hud());
		s.Do("wait 1");
		Assert.Contains("money 150", s.Hud());
		// Buying does not select the character. Tapping it again selects it, and ID 3 spawns as
		// Role4.
		Assert.Equal(0, UserData.GetCurrentSelectedCharID());

		s.Do("char 3");
		Assert.Equal(3, UserData.GetCurrentSelectedCharID());
		Assert.Equal("Role4", Play.Role.gameObject.name);
	}

	[Fact]
	public void TheRandomCharacterChoiceSpawnsAnotherOwnedOneOnReplay()
	{
		Scene s = Play.Launch();
		UserData.SetCharState(5, false);
		s.Do("skins");
		s.Do("char random");
		s.Do("close");
		s.Do("play");
		Play.Die(s);
		s.Do("replay");
		// With seed 0, the replay's random pick among owned characters gives ID 5, shown as Role6.
		Assert.Equal("Role6", Play.Role.gameObject.name);
	}

	[Fact]
	public void TheRandomThemeIsRolledOnReplayAndOCyclesThemesOnlyBetweenRounds()
	{
		Scene s = Play.Launch();
		ThemeData[] themes = GamePlay.Instance.allThemeData;
		UserData.SetThemeState(2, false);
		s.Do("skins");
		s.Do("theme random");
		s.Do("close");
		s.Do("play");
		s.Do("key O");
		// Key O during a round leaves theme 4 in place.
		Assert.True(themes[4].gameObject.activeSelf);
		Play.Die(s);
		s.Do("replay");
		Assert.Equal(2, UserData.GetCurrentSelectedThemeID());
		Assert.True(themes[2].gameObject.activeSelf);
		Assert.False(themes[4].gameObject.activeSelf);
		Play.Die(s);
		s.Do("key O");
		// Between rounds key O moves theme 2 to theme 1.
		Assert.True(themes[1].gameObject.activeSelf);
	}

	[Fact]
	public void AFullScreenAdRunsItsCallbackAndRemovedAdsStaySavedAndShowNoBanner()
	{
		Scene s = Play.Launch();
		bool closed = false;
		AdsMgr.Instance.ShowFullScreenAds(() => closed = true);
		// The callback has already run when ShowFullScreenAds returns.
		Assert.True(closed);
		Assert.Equal(1, Time.timeScale);
		AdsMgr.Instance.RemoveAds();
		Assert.Contains("HideBanner", Play.Out.ToString());
		s = Play.Launch(false);
		s.Do("play");
		Play.Die(s);
		Assert.False(UserData.HasAds());
		Assert.DoesNotContain("ShowBanner", Play.Out.ToString());
	}

	[Fact]
	public void SendingTheAppToTheBackgroundBringsAGiftWhenGiftsAreOn()
	{
		Scene s = Play.Launch();
		s.Do("play");
		AdsMgr.showGift = true;
		s.Do("pause");
		Assert.True(s.giftPanel.activeSelf);
		s.Do("gift ok");
		Assert.Equal(50, UserData.GetMoney());
		// This gift pays 50 gems but leaves the gift-bag count at 0, unlike the timed gift in
		// RoundTests.
		Assert.Equal(0, UserData.GetGiftBagCount());
	}
}
