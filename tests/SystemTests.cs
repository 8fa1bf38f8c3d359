/*
 * xUnit tests that launch the game scene with Play.Launch and drive it through scripted commands
 * and engine steps. They cover saved user data, quitting, the bubble and sound pools, callback
 * scheduling in AppMain, bonus item states, the money label count, and TweenWH sizing with its
 * ease mapping. Each test launches first because UserData, the managers' Instance singletons and
 * AppMain are shared state.
 */
using System;
using UnityEngine;
using Xunit;

public class SystemTests
{
	[Fact]
	public void CClearsTheSavedData()
	{
		Scene s = Play.Launch();
		UserData.SetMoney(20);
		UserData.SetHighestScore(9);
		// The key C press clears money at once and locks character 0.
		s.Do("key C");
		Assert.Equal(0, UserData.GetMoney());
		Assert.True(UserData.IsCharLocked(0));
		// Only after a second launch and a short wait does character 0 unlock again and the
		// highest score read 0.
		Play.Launch(false).Do("wait 0.1");
		Assert.False(UserData.IsCharLocked(0));
		Assert.Equal(0, UserData.GetHighestScore());
	}

	[Fact]
	public void EscapeQuits()
	{
		Scene s = Play.Launch();
		s.Do("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void BubblesAppearAwayFromTheAxesAndGoBackToTheirPool()
	{
		Scene s = Play.Launch();
		s.Do("wait 3");
		BubbleEffect[] shown = UnityEngine.Object.FindObjectsOfType<BubbleEffect>();
		Assert.NotEmpty(shown);
		// Every visible bubble must sit at least 2 units from both the x and z axes.
		Assert.All(shown, b => Assert.True(Math.Abs(b.transform.position.x) >= 2 && Math.Abs(b.transform.position.z) >= 2));
		s.Do("wait 1.1");
		// After another 1.1 seconds, each bubble seen earlier must be back among the pool's unused
		// objects.
		Assert.All(shown, b => Assert.Contains(b.gameObject, BubbleMgr.Instance.GetBubbleEffectPool().unusedObjects));
	}

	[Fact]
	public void SoundsPlayThroughThePoolAndReturnWhenTheirClipEnds()
	{
		Play.Launch().Do("wait 0.1");
		SoundMgr.Instance.PlayDeathSound();
		SoundMgr.Instance.PlayRewardSound();
		Assert.Contains("sound death\nsound reward\n", Play.Out.ToString());
		// With two sounds playing, 3 objects are unused, so the pool holds 5; after 0.6 seconds
		// both clips end and all 5 are free.
		Assert.Equal(3, SoundMgr.Instance.GetSoundEffectPool().unusedObjects.Count);
		Engine.Run(0.6f);
		Assert.Equal(5, SoundMgr.Instance.GetSoundEffectPool().unusedObjects.Count);
	}

	[Fact]
	public void UpdateAndInvokeCallbacksRunAsAddedUntilRemoved()
	{
		Play.Launch().Do("wait 0.1");
		int updates = 0, once = 0, thrice = 0, endless = 0, self = 0, gui = 0, end = 0, selfId = -1;
		int update = AppMain.AddUpdateFunc(() => updates++);
		// The closure reads selfId when it runs, after the assignment, so the callback removes
		// itself after one call.
		selfId = AppMain.AddUpdateFunc(() => { self++; AppMain.RemoveUpdateFunc(selfId); });
		Assert.NotEqual(update, selfId);
		AppMain.AddInvokeFunc(0.1f, () => once++);
		AppMain.AddInvokeFunc(0.1f, () => thrice++, 3);
		// This is registered with a null action, and ChangeInvokeFunc gives it one after the first
		// step.
		int repeat = AppMain.AddInvokeFuncRepeat(0.1f, null);
		AppMain.AddOnGUICallback(() => gui++);
		AppMain.AddOnWaitForEndOfFrameCallback(() => end++);
		Engine.Step();
		Assert.Equal((1, 1, 1), (gui, end, self));
		AppMain.ChangeInvokeFunc(repeat, () => endless++);
		Engine.Run(1);
		AppMain.RemoveUpdateFunc(update);
		AppMain.RemoveInvokeFunc(repeat);
		Engine.Run(1);
		// The updates count of 31 is one from Step plus those of the first Run(1). The count
		// argument of 3 caps thrice, and the OnGUI callback has counted just once.
		Assert.Equal((31, 1, 1, 3, 1), (updates, self, once, thrice, gui));
		// The 0.1-second repeat fires roughly ten times in its one running second, so a small
		// range is allowed.
		Assert.InRange(endless, 7, 10);
	}

	[Fact]
	public void BonusItemShowsOneStateAtATime()
	{
		Play.Launch();
		BonusItem item = new GameObject("Bonus").AddComponent<BonusItem>();
		item.already = new GameObject("Already");
		item.normal = new GameObject("Normal");
		item.cannot = new GameObject("Cannot");
		item.dayLabel = item.gameObject.AddComponent<UILabel>();
		item.SetState(BonusState.Normal);
		Assert.Equal((false, true, false), (item.already.activeSelf, item.normal.activeSelf, item.cannot.activeSelf));
		Assert.Equal(BonusItem.normalColor, item.dayLabel.color);
		item.SetState(BonusState.Cannot);
		Assert.Equal((false, false, true), (item.already.activeSelf, item.normal.activeSelf, item.cannot.activeSelf));
		Assert.Equal(BonusItem.cannotColor, item.dayLabel.color);
	}

	[Fact]
	public void MoneyCountsUpAndDownToItsValue()
	{
		Play.Launch();
		MoneyBehaviour money = new GameObject("Money").AddComponent<MoneyBehaviour>();
		money.moneyLabel = money.gameObject.AddComponent<UILabel>();
		money.ChangeTo(100, true);
		Assert.Equal("100", money.moneyLabel.text);
		foreach (int target in new[] { 400, 0 })
		{
			money.ChangeTo(target, false);
			Engine.Run(0.2f);
			// Commas are stripped before parsing, and after 0.2 seconds the value must lie
			// strictly between 100 and the target.
			Assert.InRange(int.Parse(money.moneyLabel.text.Replace(",", "")), Math.Min(target, 100) + 1, Math.Max(target, 100) - 1);
			Engine.Run(0.5f);
			Assert.Equal(target.ToString(), money.moneyLabel.text);
			// Resetting instantly to 100 gives the next target the same starting point.
			money.ChangeTo(100, true);
		}
	}

	[Fact]
	public void TweenWHSizesAWidgetAndEachEaseTypeMapsToItsCurve()
	{
		Play.Launch();
		GameObject g = new GameObject("Widget");
		g.AddComponent<UIWidget>();
		TweenWH.Add(g, 1, 100, 50);
		Engine.Run(0.5f);
		Assert.InRange(g.GetComponent<UIWidget>().width, 30, 70);
		Engine.Run(0.6f);
		Assert.Equal((100, 50), (g.GetComponent<UIWidget>().width, g.GetComponent<UIWidget>().height));

		foreach (UTweenEaseType type in Enum.GetValues<UTweenEaseType>())
		{
			System.Reflection.MethodInfo ease = UTweenEraseHelper.GetEasings(type).Method;
			Type family = ease.DeclaringType.IsGenericType ? ease.DeclaringType.GetGenericArguments()[0] : ease.DeclaringType;
			// The enum name must equal the declaring type's name, or its generic argument's name,
			// joined to the easing method's name minus its first four characters.
			Assert.Equal(type.ToString(), family.Name + ease.Name.Substring(4));
		}
	}
}
