/*
 * These xunit scenarios each start the scene through Play.Launch, drive it with Scene.Do commands
 * and frame waits, and then check the one-line Hud summary, the values UserData saved, and objects
 * found in the scene. Launch() clears PlayerPrefs first. Launch(false) keeps them, so choices
 * written through UserData carry into the relaunched scene. The tests share GamePlay.Instance,
 * UserData and Time.timeScale, so they rely on parallel test runs being turned off in Play.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void FirstLaunchSelectsTheDefaultsAndARestartKeepsLaterChoices()
	{
		Scene s = Play.Launch();
		s.Do("wait 0.1");
		// At 0.1 seconds the loading panel still shows beside the menu. The full Hud line at 1
		// second has only Menu, with role ID 0 shown as Role1 and theme 4.
		Assert.Contains("panels Menu,Loading", s.Hud());
		Assert.Equal("Role1", Play.Role.gameObject.name);
		Assert.True(GamePlay.Instance.allThemeData[4].gameObject.activeSelf);
		Assert.Equal("Sky4", GamePlay.Instance.skybox.material.name);
		s.Do("wait 1");
		Assert.Equal("score 0 | money 0 | best 0 | panels Menu | role Role1 at 0.0 | camera 3.0 | theme 4 | cubes ", s.Hud());

		// Role names are one-based, so selecting character ID 2 yields Role3 after the relaunch.
		UserData.SetCharState(2, false);
		UserData.SetCurrentSelectedCharID(2);
		UserData.SetMoney(7);
		s = Play.Launch(false);
		s.Do("wait 0.1");
		Assert.Equal("Role3", Play.Role.gameObject.name);
		Assert.Equal("7", s.menu.moneyBehaviour.moneyLabel.text);
		Assert.False(UserData.IsCharLocked(0));
		Assert.False(UserData.IsThemeLocked(4));
	}

	[Fact]
	public void ARandomThemeChoiceIsRolledAgainAtLaunch()
	{
		Play.Launch();
		// With Launch's fixed seed 0, the relaunch's random roll lands on theme 7.
		UserData.SetRandomTheme(true);
		UserData.SetThemeState(7, false);
		Play.Launch(false).Do("wait 0.1");
		Assert.Equal(7, UserData.GetCurrentSelectedThemeID());
		Assert.True(GamePlay.Instance.allThemeData[7].gameObject.activeSelf);
	}

	[Fact]
	public void ARoundSpawnsCubesScoresLandingsAndEndsAtAHit()
	{
		Scene s = Play.Launch();
		s.Do("play");
		Play.Land(s);
		Assert.Equal("1", s.menu.scoreLabel.text);
		Assert.Contains("sound jump\n", Play.Out.ToString());
		Assert.Contains("sound land\n", Play.Out.ToString());

		// The first landing scores 1. The second counts as perfect and gains 2, so the score reads
		// 3 and the "+2" text, star, ring and perfect sound appear.
		Play.Land(s);
		Assert.Equal("3", s.menu.scoreLabel.text);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<TextEffect>(), t => t.label.text == "+2");
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<PerfectStar>());
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<PerfectEffect>());
		Assert.Contains("sound perfect\n", Play.Out.ToString());
		MeshFilter ring = UnityEngine.Object.FindObjectsOfType<PerfectEffect>()[0].GetComponent<MeshFilter>();
		Mesh mesh = ring.mesh;
		s.Do("wait 0.3");
		// After 0.3 seconds the ring still holds the same Mesh instance.
		Assert.Same(mesh, ring.mesh);
		// The camera starts at 3.0 and sits at 5 after two landings.
		Assert.Equal(5, GamePlay.Instance.cameraMover.transform.localPosition.y, 3);
		CubeObj[] cubes = UnityEngine.Object.FindObjectsOfType<CubeObj>().OrderBy(c => c.transform.localPosition.y).ToArray();
		Assert.Equal(new[] { 0f, 1f, 2f, 3f }, cubes.Select(c => c.transform.localPosition.y));
		Color[] colors = GamePlay.Instance.allThemeData[4].colors;
		// The cube on layer 2 takes colors[2] of the active theme.
		Assert.Equal(colors[2], cubes[2].GetComponent<ColorAgent>().renderer.material.GetColor("_Color"));

		Play.Die(s);
		Assert.Equal(3, UserData.GetHighestScore());
		Assert.Contains("panels Result,Revive", s.Hud());
		Assert.Contains("ShowBanner", Play.Out.ToString());
		Assert.Contains("sound death\n", Play.Out.ToString());
	}

	[Fact]
	public void LandingsScoreOneTwoOrThreeWhileTheAngleHoldsWithinHalfADegree()
	{
		Scene s = Play.Launch();
		s.Do("wait 0.1");
		// Each angle is compared with the one before it. 170.4 and the first 170.8 are each 0.4
		// off and gain 2. The repeated 170.8 gains 3. 171.4 is 0.6 off and gains 1.
		int[] gained = new[] { 170f, 170.4f, 170.8f, 170.8f, 171.4f }.Select(degree =>
		{
			GamePlay.Instance.AddNewCubeObj(90, 40);
			CubeObj cube = Play.Swinging[0];
			// Stop freezes the swing, so the angle set next is the one CheckPerfect reads.
			cube.Stop();
			cube.SetDegree(degree);
			int before = int.Parse(s.menu.scoreLabel.text);
			GamePlay.Instance.CheckPerfect(cube);
			return int.Parse(s.menu.scoreLabel.text) - before;
		}).ToArray();
		Assert.Equal(new[] { 1, 2, 2, 3, 1 }, gained);
	}

	[Fact]
	public void EachTenPointsSaveAGemAndAGiftTakenMeanwhileIsKept()
	{
		Play.Launch().Do("play");
		// A score of 9 earns no gem. Adding 2 crosses 10 and saves one gem on top of the 50 added
		// meanwhile, giving 51.
		GamePlay.Instance.AddScore(9);
		Assert.Equal(0, UserData.GetMoney());
		UserData.AddMoney(50);
		GamePlay.Instance.AddScore(2);
		Assert.Equal(51, UserData.GetMoney());
	}

	[Fact]
	public void ReviveGoesOnFromTheLayerReachedAndTheOfferRunsOut()
	{
		Scene s = Play.Launch();
		s.Do("play");
		Play.Land(s);
		Play.Die(s);
		s.Do("wait 2.5");
		// A half-full bar at 2.5 seconds implies a 5 second revive offer. The 5.1 second wait
		// below lets it run out, leaving only the Result panel.
		Assert.Equal(0.5f, s.menu.reviveBehaviour.filledSprite.fillAmount, 1);
		s.Do("revive");
		// Reviving keeps score 1 and puts the role at layer 1, and the next swinging cube appears
		// at that layer.
		Assert.Contains("score 1 | money 0 | best 1 | panels  | role Role1 at 1.0", s.Hud());
		s.Do("wait 0.6");
		Assert.Single(Play.Swinging, c => c.transform.localPosition.y == 1);

		Play.Die(s);
		s.Do("wait 5.1");
		Assert.Contains("panels Result |", s.Hud());
	}

	[Fact]
	public void ReplayResetsScoreRoleCameraAndCubes()
	{
		Scene s = Play.Launch();
		s.Do("play");
		Play.Land(s);
		Play.Die(s);
		s.Do("replay");
		s.Do("wait 0.5");
		Assert.Equal("score 0", s.Hud().Substring(0, 7));
		Assert.Equal(0, Play.Role.transform.position.y, 2);
		Assert.Equal(3, GamePlay.Instance.cameraMover.transform.localPosition.y, 3);
		// Every cube left after a replay is swinging.
		Assert.All(UnityEngine.Object.FindObjectsOfType<CubeObj>(), c => Assert.True(c.IsMoving()));
	}

	[Fact]
	public void TwentySecondsOfPlayBringAGiftThatResumesPlay()
	{
		Scene s = Play.Launch();
		s.Do("play");
		// Without taps the role keeps getting hit, so ReviveUntil revives and waits, up to 3000
		// steps, until the gift panel opens. The gift pauses both Unity time and DOTween.
		Play.ReviveUntil(s, () => s.giftPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, DOTween.timeScale);
		s.Do("gift ok");
		Assert.Equal(50, UserData.GetMoney());
		Assert.Equal(1, UserData.GetGiftBagCount());
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("sound reward\n", Play.Out.ToString());
	}

	[Fact]
	public void PastThreeGiftsPlayResumesWithAnAdOrWithout()
	{
		Scene s = Play.Launch();
		// With three gifts already taken, the loop below ends with no gift panel and normal time,
		// whether ads are on or off.
		UserData.SetGiftBagCount(3);
		foreach (bool ads in new[] { true, false })
		{
			UserData.SetAdsState(ads);
			s.Do("replay");
			s.Do("play");
			Play.ReviveUntil(s, () => s.giftPanel.activeSelf || Time.timeScale == 0);
			Assert.False(s.giftPanel.activeSelf);
			Assert.Equal(1, Time.timeScale);
		}
	}
}
