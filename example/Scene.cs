// The host's part: what the Unity scene and its prefabs would hold, built inactive, its fields set,
// then activated as Unity loads a scene; and the player's commands with the HUD line they see.
// Placeholder art: blank sprites, materials and sound clips.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the panels and windows that Do and Hud read. Load builds every object under one inactive
/// root and fills in all component fields before one final SetActive(true), so each Awake already
/// finds its references set.
/// </summary>
public class Scene
{
	public GameObject menuPanel, resultPanel, revivePanel, skinPanel, giftPanel, loadingPanel;
	public MenuWindow menu;
	public SkinWindow skin;

	/// <summary>
	/// Creates a named object under parent, or as a root when parent is null, and sets its active
	/// flag last. A layer name seen for the first time gets a new layer number from NameToLayer.
	/// </summary>
	private static GameObject Obj(string name, GameObject parent, bool active = true, string layer = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		if (layer != null) g.layer = LayerMask.NameToLayer(layer);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Returns the one component added to a new child object. Callers set its fields afterwards,
	/// which only works because the parent chain is still inactive and Awake has not run yet.
	/// </summary>
	private static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

	private static void Box(GameObject g, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
	}

	/// <summary>
	/// Reset first clears the previous scene's objects, coroutines and prefabs and rereads
	/// PlayerPrefs, so calling Load again starts a fresh game from the saved data. Start runs for
	/// everything on the first frame stepped after this returns.
	/// </summary>
	public static Scene Load()
	{
		Engine.Reset();
		Scene s = new Scene();
		GameObject root = Obj("Scene", null, false);

		GameObject camera = Obj("Camera", root);
		camera.transform.localPosition = new Vector3(0, 3, -13);
		camera.AddComponent<TweenPosition>().enabled = false;
		CameraMover mover = camera.AddComponent<CameraMover>();
		mover.camera = camera.AddComponent<Camera>();

		GameObject play = Obj("GamePlay", root);
		GamePlay gamePlay = play.AddComponent<GamePlay>();
		gamePlay.skybox = camera.AddComponent<Skybox>();
		gamePlay.cameraMover = mover;
		gamePlay.roleMgr = play.AddComponent<RoleMgr>();
		GameObject perfect = Obj("PerfectEffect", play, false);
		perfect.AddComponent<MeshFilter>();
		perfect.AddComponent<MeshRenderer>();
		gamePlay.perfectEffectTemp = perfect.AddComponent<PerfectEffect>();
		gamePlay.perfectStarTemp = Add<PerfectStar>("PerfectStar", play, false);
		gamePlay.perfectStarTemp.ps = gamePlay.perfectStarTemp.gameObject.AddComponent<ParticleSystem>();
		gamePlay.textEffectTemp = Add<TextEffect>("TextEffect", play, false);
		gamePlay.textEffectTemp.label = gamePlay.textEffectTemp.gameObject.AddComponent<UILabel>();
		GameObject ground = Obj("Ground", play, true, "Ground");
		// The solid box spans y from -1 to 0, so the ground's top is at 0. The trigger slab above
		// it spans 0 to 0.3.
		Box(ground, new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40), false);
		Box(ground, new Vector3(0, 0.15f, 0), new Vector3(40, 0.3f, 40), true);

		gamePlay.allThemeData = new ThemeData[UserData.ThemeNum];
		for (int i = 0; i < UserData.ThemeNum; i++)
		{
			ThemeData theme = Add<ThemeData>("Theme" + i, play, false);
			Color color = UserData.GetThemeColor(i);
			// Each theme gets three shades: the base colour, then 20% and 40% of the way to white.
			// GetColorByIndex cycles through them, so index 4 gives the 20% shade.
			theme.colors = new[] { color, Color.Lerp(color, Color.white, 0.2f), Color.Lerp(color, Color.white, 0.4f) };
			theme.skyMaterial = new Material { name = "Sky" + i };
			GameObject cube = Obj("CubeObj", theme.gameObject, false);
			cube.AddComponent<TweenRotation>().enabled = false;
			// The body box sits at local z 9 and spans y 0 to 1. The Top trigger below spans 1.0
			// to 1.3, just above it, and both use the CubeObj layer.
			GameObject body = Obj("Body", cube, true, "CubeObj");
			body.transform.localPosition = new Vector3(0, 0.5f, 9);
			Box(body, Vector3.zero, new Vector3(2.6f, 1, 1), false);
			cube.AddComponent<ColorAgent>().renderer = body.AddComponent<MeshRenderer>();
			GameObject top = Obj("Top", cube, true, "CubeObj");
			top.transform.localPosition = new Vector3(0, 1.15f, 9);
			Box(top, Vector3.zero, new Vector3(2.6f, 0.3f, 1), true);
			// Each theme has a single template, so GetRandomCubeObj always draws from pool 0.
			theme.cubeObjTemps = new[] { cube.AddComponent<CubeObj>() };
			gamePlay.allThemeData[i] = theme;
		}

		// The Prefabs root is never activated, so role prefabs never awaken. They are registered
		// as Role/Role1 to Role/RoleN, where N is the number of icon names, for Resources.Load to
		// find.
		GameObject prefabs = Obj("Prefabs", null, false);
		for (int i = 1; i <= CharItem.IconNames.Length; i++)
		{
			GameObject role = Obj("Role" + i, prefabs);
			role.AddComponent<Rigidbody>();
			Box(role, new Vector3(0, 0.5f, 0), new Vector3(0.8f, 1, 0.8f), false);
			EyeAnim eyes = role.AddComponent<EyeAnim>();
			eyes.eye1 = Obj("Eye1", role);
			eyes.eye2 = Obj("Eye2", role);
			role.AddComponent<Role>().eyeAnim = eyes;
			Engine.prefabs["Role/Role" + i] = role;
		}

		Obj("AppMain", root).AddComponent<AppMain>();
		Obj("AdsMgr", root).AddComponent<AdsMgr>();
		Obj("AppDebug", root).AddComponent<AppDebug>();

		// SoundMgr.Awake builds its pool from soundEffectTemp, so the template must be assigned
		// before the root is activated.
		SoundMgr sound = Add<SoundMgr>("SoundMgr", root);
		sound.soundEffectTemp = Add<SoundEffect>("SoundEffect", sound.gameObject, false);
		sound.soundEffectTemp.audioSource = sound.soundEffectTemp.gameObject.AddComponent<AudioSource>();
		sound.jumpClip = new AudioClip { name = "jump" };
		sound.landClip = new AudioClip { name = "land" };
		sound.perfectClip = new AudioClip { name = "perfect" };
		sound.deathClip = new AudioClip { name = "death" };
		sound.rewardClip = new AudioClip { name = "reward" };

		BubbleMgr bubbles = Add<BubbleMgr>("BubbleMgr", root);
		bubbles.bubbleEffectRoot = bubbles.transform;
		bubbles.bubbleEffectTemp = Add<BubbleEffect>("Bubble", bubbles.gameObject, false);
		bubbles.bubbleEffectTemp.ps = bubbles.bubbleEffectTemp.gameObject.AddComponent<ParticleSystem>();

		// Only the menu panel starts active, so the game opens at the menu. Result and revive wait
		// for ShowResult.
		s.menu = Add<MenuWindow>("MenuWindow", root);
		s.menuPanel = Obj("Menu", s.menu.gameObject);
		s.resultPanel = Obj("Result", s.menu.gameObject, false);
		s.revivePanel = Obj("Revive", s.menu.gameObject, false);
		s.menu.menuPanel = s.menuPanel;
		s.menu.resultPanel = s.resultPanel;
		s.menu.revivePanel = s.revivePanel;
		s.menu.reviveBehaviour = s.revivePanel.AddComponent<ReviveBehaviour>();
		s.menu.reviveBehaviour.filledSprite = s.revivePanel.AddComponent<UISprite>();
		s.menu.scoreLabel = Add<UILabel>("Score", s.menu.gameObject);
		s.menu.bestLabel = Add<UILabel>("Best", s.menu.gameObject);
		s.menu.bgSprite = Add<UISprite>("Bg", s.menu.gameObject);
		s.menu.moneyBehaviour = Add<MoneyBehaviour>("Money", s.menu.gameObject);
		s.menu.moneyBehaviour.moneyLabel = s.menu.moneyBehaviour.gameObject.AddComponent<UILabel>();
		s.menu.gemEffectTemp = Add<GemEffect>("Gem", s.menu.gameObject, false);
		s.menu.gemEffectTemp.gemSprite = s.menu.gemEffectTemp.gameObject.AddComponent<UISprite>();

		s.skin = Add<SkinWindow>("SkinWindow", root);
		// The skin panel starts hidden, so RoleScrollView and ThemeScrollView get Start, and the
		// character tiles are cloned, only on the frame after skins is first opened.
		s.skinPanel = Obj("Skins", s.skin.gameObject, false);
		s.skin.panel = s.skinPanel;
		s.skin.moneyBehaviour = Add<MoneyBehaviour>("Money", s.skinPanel);
		s.skin.moneyBehaviour.moneyLabel = s.skin.moneyBehaviour.gameObject.AddComponent<UILabel>();
		s.skin.tipLabel = Add<UILabel>("Tip", s.skinPanel, false);
		RoleScrollView roles = Add<RoleScrollView>("Roles", s.skinPanel);
		CharItem item = Add<CharItem>("CharItem", roles.gameObject, false);
		item.roleScrollView = roles;
		item.bgSprite = item.gameObject.AddComponent<UISprite>();
		item.icon = Add<UISprite>("Icon", item.gameObject);
		item.selected = Obj("Selected", item.gameObject);
		item.locked = Obj("Locked", item.gameObject);
		roles.charItemTemp = item;
		roles.randomCharItem = Add<RandomCharItem>("RandomChar", roles.gameObject);
		roles.randomCharItem.roleScrollView = roles;
		roles.randomCharItem.bgSprite = roles.randomCharItem.gameObject.AddComponent<UISprite>();
		roles.randomCharItem.selected = Obj("Selected", roles.randomCharItem.gameObject);
		ThemeScrollView themes = Add<ThemeScrollView>("Themes", s.skinPanel);
		themes.randomThemeItem = Add<RandomThemeItem>("RandomTheme", themes.gameObject);
		themes.randomThemeItem.themeScrollView = themes;
		themes.randomThemeItem.bgSprite = themes.randomThemeItem.gameObject.AddComponent<UISprite>();
		themes.randomThemeItem.selected = Obj("Selected", themes.randomThemeItem.gameObject);

		GiftBagWindow gift = Add<GiftBagWindow>("GiftBagWindow", root);
		gift.panel = s.giftPanel = Obj("Gift", gift.gameObject, false);
		LoadingWindow loading = Add<LoadingWindow>("LoadingWindow", root);
		loading.panel = s.loadingPanel = Obj("Loading", loading.gameObject, false);

		// Awaken walks every active object under the root and calls Awake once for each
		// MonoBehaviour on it, which sets the static Instance fields. Inactive panels awaken
		// later, when first shown.
		root.SetActive(true);
		return s;
	}

	/// <summary>
	/// One typed command; a button only works while its panel shows. Each command but wait runs one frame.
	/// </summary>
	public void Do(string line)
	{
		// Split drops repeated spaces. A blank line leaves no words, matches no case and still
		// runs one frame.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1] : "";
		switch (w.FirstOrDefault())
		{
			// Runs round(seconds × frame rate) frames, 30 per second by default, so wait 0.5 is 15
			// frames. It returns early and adds no extra frame.
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return;
			case "tap": Engine.Tap(); break;
			// The key name must match a KeyCode member exactly, such as Escape. GetKeyDown sees it
			// only during the next frame.
			case "key": Engine.Press(Enum.Parse<KeyCode>(arg)); break;
			case "play": if (menuPanel.activeSelf) menu.OnClickPlay(); break;
			case "replay": if (resultPanel.activeSelf) menu.OnClickReplay(); break;
			case "revive": if (revivePanel.activeSelf) menu.OnClickRevive(); break;
			case "skins": if (menuPanel.activeSelf || resultPanel.activeSelf) skin.Show(); break;
			case "close": skin.Hide(); break;
			// The when guards let tile commands through only while the skin panel is open. char
			// random must come before the numbered char case, which would also match it and then
			// fail in int.Parse.
			case "char" when skinPanel.activeSelf && arg == "random": UnityEngine.Object.FindObjectsOfType<RandomCharItem>()[0].OnClickItem(); break;
			case "char" when skinPanel.activeSelf:
				// char N selects the active tile whose icon is the Nth icon name. When no tile
				// matches, nothing happens; a number outside the icon names throws.
				UnityEngine.Object.FindObjectsOfType<CharItem>().FirstOrDefault(c => c.icon.spriteName == CharItem.IconNames[int.Parse(arg)])?.OnClickItem();
				break;
			case "theme" when skinPanel.activeSelf: UnityEngine.Object.FindObjectsOfType<RandomThemeItem>()[0].OnClickItem(); break;
			case "gift" when giftPanel.activeSelf:
				if (arg == "ok") GiftBagWindow.Instance.OnClickOk(); else GiftBagWindow.Instance.OnClickClose();
				break;
			case "pause":
				Engine.Broadcast("OnApplicationPause", true);
				Engine.Broadcast("OnApplicationPause", false);
				break;
		}
		// The frame after each command lets its effects show in the HUD line that follows.
		Engine.Step();
	}

	/// <summary>
	/// What the screen shows: labels, open panels, the tip, the role and its height, the camera's height, the theme and each swinging cube as height@angle.
	/// </summary>
	public string Hud()
	{
		string[] panels = new[] { menuPanel, resultPanel, revivePanel, skinPanel, giftPanel, loadingPanel }.Where(p => p.activeInHierarchy).Select(p => p.name).ToArray();
		// Money comes from whichever label the player can see: the skin window's while it is open,
		// otherwise the menu's.
		MoneyBehaviour money = skinPanel.activeSelf ? skin.moneyBehaviour : menu.moneyBehaviour;
		string cubes = string.Join(" ", UnityEngine.Object.FindObjectsOfType<CubeObj>().Where(c => c.IsMoving()).Select(c => F(c.transform.localPosition.y) + "@" + F(c.GetDegree())));
		// theme is the index of the first active ThemeData, or -1 when none is active.
		return "score " + menu.scoreLabel.text + " | money " + money.moneyLabel.text + " | best " + menu.bestLabel.text
			+ " | panels " + string.Join(",", panels) + (skin.tipLabel.gameObject.activeInHierarchy ? " | tip " + skin.tipLabel.text : "")
			+ " | role " + GamePlay.Instance.GetRole().gameObject.name + " at " + F(GamePlay.Instance.GetRole().transform.position.y)
			+ " | camera " + F(GamePlay.Instance.cameraMover.transform.position.y) + " | theme " + Array.FindIndex(GamePlay.Instance.allThemeData, t => t.gameObject.activeSelf) + " | cubes " + cubes;
	}

	/// <summary>
	/// Rounds to one decimal with .NET's default round-half-to-even rule, so 0.25 gives 0.2. Adding
	/// 0.0 turns -0.0 into 0.0, so -0.04 prints 0.0, not -0.0.
	/// </summary>
	private static string F(float v) => (Math.Round(v, 1) + 0.0).ToString("0.0", CultureInfo.InvariantCulture);
}
