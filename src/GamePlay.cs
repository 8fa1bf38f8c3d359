/*
 * Runs the core loop: while a round is running, each second it spawns a cube that slides in from
 * one of two directions, and each landing reported to CheckPerfect is scored. Consecutive landings
 * at nearly the same degree form a perfect streak that pays more and triggers pooled ring, star
 * and text effects. Every 10 points becomes one gem credited to UserData, and every 20 seconds of
 * play the game pauses for a gift window or an ad. The static Instance is set in Awake, and the
 * effect pools live here, so effects use it to return themselves to their pool.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using unityTools;

public class GamePlay : MonoBehaviour {
		
		public static GamePlay Instance = null;
		public UnityEngine.Skybox skybox;
    public CameraMover cameraMover;
    public RoleMgr roleMgr;
    private ThemeData themeData;
		public ThemeData[] allThemeData;
    public PerfectEffect perfectEffectTemp;
		public PerfectStar perfectStarTemp;
		public TextEffect textEffectTemp;

		private PerfectEffectPool perfectEffectPool;
		private PerfectStarPool perfectStarPool;
		private TextEffectPool textEffectPool;

		/// <summary>
		/// Cubes spawned this round in spawn order; a cube's index is its height in the stack, and
		/// effect positions are derived from Count.
		/// </summary>
		private List<CubeObj> cubeObjs = new List<CubeObj> ();
		/// <summary>
		/// The current perfect streak: landed cubes whose degree stayed within 0.5 of the previous
		/// landing.
		/// </summary>
		private List<CubeObj> perfectObjs = new List<CubeObj> ();
		private float perfectDegree = 0;
		/// <summary>
		/// Starts at 1 so the first Run call of a round spawns a cube at once, instead of waiting a
		/// full second.
		/// </summary>
		private float time = 1;
		private bool isGameRunning = false;
		/// <summary>
		/// Counts landings scored by AddScore; Revive keeps that many cubes and drops the rest.
		/// </summary>
		private int layer = 0;
		private int score = 0;
		/// <summary>
		/// Gems already credited for this round, kept equal to score / 10 so AddScore credits only
		/// the difference.
		/// </summary>
		private int money = 0;
		private int initMoney = 0;
		private float playTime = 0;
		private int themeIndex = 0;
		private void Awake(){
				Instance = this;
				// Initial clone counts only; ObjectPool.GetOne clones more when a pool runs empty.
				perfectEffectPool = new PerfectEffectPool (perfectEffectTemp, 10);
				perfectStarPool = new PerfectStarPool (perfectStarTemp, 5);
				textEffectPool = new TextEffectPool (textEffectTemp, 5);
		}
		public PerfectEffectPool GetPerfectEffectPool()
		{
				return perfectEffectPool;
		}
		public PerfectStarPool GetPerfectStarPool()
		{
				return perfectStarPool;
		}
		public TextEffectPool GetTextEffectPool()
		{
				return textEffectPool;
		}
    public void SetSkybox(Material skybox){
        this.skybox.material = skybox;
    }
    // Use this for initialization
    void Start () {
        Init();

    }
    public void SelectTheme(int index){
        // Cubes are parented to the current theme's transform by AddNewCubeObj, so they are reset
        // before that theme is torn down.
        Destroy();
        if (themeData != null)
        {
            themeData.Destroy();
        }
        themeData = allThemeData[index];
        themeData.Init();
    }
    // Update is called once per frame
    void Update () {
        if (isGameRunning)
        {
            if (Input.GetMouseButtonDown(0))
            {
                GetRole().Jump();
            }
            Run();
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.O))
            {
                themeIndex++;
                // Wraps the O-key cycling back to theme 0 after the last theme.
                themeIndex %= UserData.ThemeNum;
                SelectTheme(themeIndex);
            }
        }
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    public void Init()
    {
        roleMgr.SelectRole(UserData.GetCurrentSelectedCharID());
        GetRole().Init();
        SelectTheme(UserData.GetCurrentSelectedThemeID());
    }

    public Role GetRole()
    {
        return roleMgr.GetRole();
    }

    /// <summary>
    /// 游戏准备好了(缩放模糊-》按钮界面滑入)
    /// </summary>
    public void GameReady()
    {
    }

    /// <summary>
    /// 游戏开始(小人+场景动画)
    /// </summary>
		public void GameStart()
		{
				initMoney = UserData.GetMoney ();
				playTime = 0;
        isGameRunning = true;
    }

		/// <summary>
		/// 游戏结束(弹出结算界面baner广告开始加载)
    /// </summary>
    public void GameEnd()
    {
        isGameRunning = false;
        // Only a strictly higher score replaces the stored best, so a tie leaves it as it is.
        if (score > UserData.GetHighestScore())
        {
            UserData.SetHighestScore(score);
        }
        MenuWindow.Instance.ShowResult();
				// A gift offer takes precedence; the full-screen ad is shown only when no gift is
				// offered.
				if (AdsMgr.showGift) {
						GiftBagWindow.Show (delegate
						{
								UserData.AddMoney(50);
								MenuWindow.Instance.WaitAndShowMoney();
								MenuWindow.Instance.ShowGemEffect();
								SoundMgr.Instance.PlayRewardSound();
						},null
						);
				} else if (UserData.HasAds()) {
						AdsMgr.Instance.ShowFullScreenAds(null);
				}
    }

    /// <summary>
    /// 重玩游戏
    /// </summary>
    public void GameReset()
    {
        Destroy();
        if (UserData.IsRandomChar())
        {
            roleMgr.RandomOne();
        }
        GetRole().Init();
        cameraMover.InitCamera();
        layer = 0;
        score = 0;
        money = 0;
        MenuWindow.Instance.ShowScore(score);

				if (UserData.IsRandomTheme())
				{
						int themeid = UserData.GetCurrentSelectedThemeID();
						int rid = UserData.GetRandomThemeID();
            // Re-rolls until the theme differs from the current one; with one or fewer owned
            // themes the first roll is kept, so the loop cannot spin forever.
            while(rid == themeid && UserData.GetOwnThemeNum() > 1) {
                rid = UserData.GetRandomThemeID();
            }
					
						UserData.SetCurrentSelectedThemeID(rid);
						Color col = UserData.GetThemeColor (rid);
						if (MenuWindow.Instance != null) {
								MenuWindow.Instance.SetThemeColor (col);
						}
						Instance.SelectTheme(rid);
				}
    }

    public void Run()
    {
        time += Time.deltaTime;
        // Spawns one cube per second of scaled time. Revive sets time to 0.5 so the next cube
        // comes after half a second.
        if (time >= 1)
        {
            time = 0;
            AddRandomCubeObj();
        }
				playTime += Time.deltaTime;
				// Time.deltaTime is 0 while paused, so playTime does not advance during a gift
				// window.
				CheckAndSendGift();
    }

		public void Destroy () {
        for (int i = 0; i < cubeObjs.Count; i++)
        {
            // Each cube is reset before the list is cleared.
            cubeObjs[i].ResetCubeObj();
        }
        cubeObjs.Clear();
				perfectObjs.Clear();
		}

		public void AddRandomCubeObj()
		{
				// Picks 90 or 270 with equal chance, and a speed in the range 35 to 45.
				float degree = UnityEngine.Random.Range(0, 1f) > 0.5f ? 90 : 270;
				AddNewCubeObj (degree, UnityEngine.Random.Range (35, 45f));
		}

		public void AddNewCubeObj(float degree, float speed) {
        CubeObj cubeObj = themeData.GetRandomCubeObj();
        cubeObj.gameObject.SetActive(true);
        cubeObj.transform.parent = themeData.transform;
        // The list's Count before the Add is both the colour index and the height passed to Show,
        // so the Nth cube (from 0) sits at height N.
        cubeObj.SetColor(themeData.GetColorByIndex(cubeObjs.Count));
        cubeObj.Show(degree, speed, cubeObjs.Count);
        cubeObjs.Add(cubeObj);
    }
		public void CheckPerfect (CubeObj cubeObj) {
				// A landing more than 0.5 away from the last one ends the streak. For example,
				// landings at 90, 90.3 and 91 give a streak of two and then a new streak starting
				// at 91.
				if (perfectObjs.Count > 0 && Mathf.Abs (cubeObj.GetDegree () - perfectDegree) > 0.5f) {
						perfectObjs.Clear ();
				}
				perfectDegree = cubeObj.GetDegree ();
				perfectObjs.Add (cubeObj);
				if (perfectObjs.Count >= 2) {
            for (int i = 0; i < perfectObjs.Count; i++)
            {
							  perfectObjs[i].Shine ();
						}
						// Rings are one fewer than the streak length, capped at 4. A streak of 3
						// plays 2 rings, and a streak of 6 plays 4.
						int num = Mathf.Min (perfectObjs.Count - 1, 4);
						PlayPerfect (num, new Vector3 (2.6f, 1f, 1f), new Vector3 (0f, cubeObjs.Count - 2, 0f));
						GetPerfectStarPool().GetOne().Play(new Vector3(0, cubeObjs.Count, 0));
				}
        int scorePlus = 0;
				// A streak of 1 scores 1 with the land sound, a streak of 2 or 3 scores 2, and 4
				// or more scores 3.
				switch (perfectObjs.Count) {
				case 1:
						{
								scorePlus = 1;
            SoundMgr.Instance.PlayLandSound();
            break;
		    }

				case 2:
				case 3:
            SoundMgr.Instance.PlayPerfectSound();
            scorePlus = 2;
						break;
				default:
            SoundMgr.Instance.PlayPerfectSound();
            scorePlus = 3;
						break;
				}
        AddScore(scorePlus);
		}
		public void PlayPerfect(int num, Vector3 size, Vector3 pos)
		{
				// With the size passed by CheckPerfect, (2.6, 1, 1), each ring has a 2.6 by 1 hole
				// and a 0.2 border.
				float length = size.x;
				float width = 0.2f;
				float innerWidth = size.z;
				for (int i = 0; i < num; i++)
				{
            PerfectEffect perfectEffect = Instance.GetPerfectEffectPool().GetOne();
            perfectEffect.transform.localRotation = Quaternion.identity;
            perfectEffect.SetPosition(pos);
            perfectEffect.SetSize(length, innerWidth, width);
            // Ring i starts 0.15·i seconds later and grows to 1.5 times its size, so several rings
            // ripple outward one after another.
            perfectEffect.PlayScale(0.15f * i, 1.5f);
				}
		}
		public void AddScore(int score){
				layer++;
				this.score += score;
				// Example: score goes from 9 to 12, 12 / 10 = 1 differs from money 0, so one gem
				// is added and money becomes 1.
				if (this.score / 10 != money) {
						// Only the new gems are added, so money gained meanwhile (a gift) is kept.
						UserData.AddMoney (this.score / 10 - money);
						money = this.score / 10;
						MenuWindow.Instance.ShowMoney (false);
				}
				MenuWindow.Instance.ShowScore (this.score);
				GetTextEffectPool().GetOne().Play(new Vector3(2, cubeObjs.Count - 1, -0.6f), "+" + score);
		}
		public void Revive () {
				// Because i-- and i++ cancel out, i stays at layer, and each pass removes the cube
				// at that index until only layer cubes remain.
				for (int i = layer; i < cubeObjs.Count; i--,i++) {
						cubeObjs[i].ResetCubeObj();
						cubeObjs.RemoveAt (i);
				}
        GetRole().Revive(cubeObjs.Count);
				isGameRunning = true;
				time = 0.5f;
		}
		public void Pause(){
				// Both the DOTween clock and Unity's clock are stopped, so tweens, coroutine waits
				// and Run's timers all freeze until Resume.
				DOTween.timeScale = 0;
				Time.timeScale = 0;
		}
		public void Resume(){
				DOTween.timeScale = 1;
				Time.timeScale = 1;
		}
		public void CheckAndSendGift(){
				// Every 20 seconds of running play the counter resets and the game pauses.
				if (playTime >= 20f) {
						playTime = 0;
						Instance.Pause ();
						// At most 3 counted gift bags are offered this way; after that an ad (if
						// ads are on) or a plain resume follows.
						if (UserData.GetGiftBagCount () < 3) {
								ShowGiftWindow();
						} else {
								if (UserData.HasAds ()) {
										AdsMgr.Instance.ShowFullScreenAds (delegate {
												Instance.Resume ();
										});
								} else {
										Instance.Resume ();
								}
						}
				}
		}

		public void ShowGiftWindow()
		{
				// The first callback pays 50 gems and counts toward the gift limit; the second
				// resumes play.
				GiftBagWindow.Show (delegate {
						UserData.AddMoney(50);
						MenuWindow.Instance.WaitAndShowMoney();
						MenuWindow.Instance.ShowGemEffect();
						SoundMgr.Instance.PlayRewardSound();
						UserData.SetGiftBagCount (UserData.GetGiftBagCount () + 1);
				},delegate {
						Instance.Resume();
				}
				);
		}
		public void ShowGiftWindowNoLimit()
		{
				// Same as ShowGiftWindow, but the gift-bag count is left unchanged.
				GiftBagWindow.Show (delegate {
						UserData.AddMoney(50);
						MenuWindow.Instance.WaitAndShowMoney();
						MenuWindow.Instance.ShowGemEffect();
						SoundMgr.Instance.PlayRewardSound();
				},delegate {
						Instance.Resume();
				}
				);
		}
		private void OnApplicationPause(bool pause)
		{
				// Acts only when the app is paused, not when it resumes.
				if (pause) {
						if (AdsMgr.showGift) {
								ShowGiftWindowNoLimit();
						} else if (UserData.HasAds())
						{
								AdsMgr.Instance.ShowFullScreenAds(null);
						}
				}
		}
}
