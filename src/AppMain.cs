/*
 * Runs one scene-wide MonoBehaviour that sets up the game in Awake, shows the loading window on
 * the first Update and then drives callback schedulers through its static Instance. Per-frame and
 * timed callbacks go into pending dictionaries through static methods. Each Update merges them
 * into the active dictionaries after first applying the queued removal ids. Separate one-slot
 * hooks run a callback once at the next OnGUI or at the end of the frame. Every static entry point
 * uses Instance, so Awake must have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class AppMain : MonoBehaviour
{
	/// <summary>
	/// Set in both Awake and Start; every static method below dereferences it.
	/// </summary>
	public static AppMain Instance = null;
	private bool inited = false;
    public long LoginTime;

	void Start()
	{
		Instance = this;
		OnApplicationPause(false);
	}

	void Update()
	{
		// Init runs only on the first Update, after this object's Awake and Start, because Init
		// sets the flag.
		if (!inited) {
			Init();
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
		    BackKeyManager.callEvent();
		}
		_HandleUpdateFuncs();
		_HandleInvokeFuncs();
	}

	void Awake()
	{
		Instance = this;
        Application.targetFrameRate = 30;
        Logs.m_Level = Logs.Level.Log;
        Logs.m_enableDebug = false;
        InitGame();
	}

	void Init()
	{
		inited = true;
	    LoadingWindow.Show();
	}

    /// <summary>
    /// Records the login time, then unlocks and selects character 0 and theme 4 whenever they are
    /// found locked. If the random-theme setting is on, a random theme id then overwrites the
    /// selection, including theme 4.
    /// </summary>
    void InitGame()
    {
        LoginTime = UserData.GetTime();
		if (UserData.IsCharLocked(0))
        {
            UserData.SetCharState(0, false);
            UserData.SetCurrentSelectedCharID(0);
        }

        if (UserData.IsThemeLocked(4))
		{
			UserData.SetThemeState(4, false);
			UserData.SetCurrentSelectedThemeID(4);
		}
        
        if (UserData.IsRandomTheme())
        {
            int id = UserData.GetRandomThemeID();
            UserData.SetCurrentSelectedThemeID(id);
        }
    }

	void OnDestroy()
	{
	}

	void OnApplicationPause(bool pause)
	{
	}

	void OnApplicationQuit()
	{
		OnApplicationPause(true);
	}

	//start update manager
	static public int AddUpdateFunc(uiTools.Callback callback)
	{
		// Collects the ids of active and pending callbacks into one dictionary, so an id still
		// waiting to be merged also counts as taken.
		Dictionary<int, int> ids = new Dictionary<int, int>();
		foreach (int key in Instance.updateCallBacks.Keys)
		{
			ids[key] = key;
		}
		
		foreach (int key in Instance.updateCallBackAdds.Keys)
		{
			ids[key] = key;
		}
		
		int emptyId = FuncTools.GetIntDictionaryEmptyId(ids);
		// The callback is stored as pending, so it is merged and first called in the next
		// _HandleUpdateFuncs, and updateCallBacks never changes while that method enumerates it.
		Instance.updateCallBackAdds[emptyId] = callback;

		return emptyId;
	}

	static public void RemoveUpdateFunc(int upId)
	{
		// Only queues the id; the callback leaves updateCallBacks at the start of the next
		// _HandleUpdateFuncs.
		Instance.updateRemoveIds.Add(upId);
	}

	static public void ChangeUpdateFunc(int upId, uiTools.Callback callback)
	{
		// Writes straight into the active dictionary; an upId not present there is added as a new
		// active entry.
		Instance.updateCallBacks[upId] = callback;
	}
	
	private Dictionary<int, uiTools.Callback> updateCallBacks = new Dictionary<int, uiTools.Callback>();
	private List<int> updateRemoveIds = new List<int>();
	private Dictionary<int, uiTools.Callback> updateCallBackAdds = new Dictionary<int, uiTools.Callback>();
	private class _InvokeItem
	{
		public int id;
		public float delay;
		public double startTime;
		public int nowRepeat;
		public uiTools.Callback callback;
		public int repeatCount = 1;

		public _InvokeItem(int _id, float _delay, double _startTime, uiTools.Callback _callback, int _repeatCount = 1)
		{
			id = _id;
			delay = _delay;
			startTime = _startTime;
			callback = _callback;
			repeatCount = _repeatCount;
		}

		/// <summary>
		/// Returns true once the item has fired repeatCount times; a repeatCount of 0 never meets
		/// that, so it repeats until removed. startTime resets to each firing time. Example: delay
		/// 2, repeatCount 3, added at 10: it fires at the first checks at or after 12, 14 and 16,
		/// and the third firing returns true.
		/// </summary>
		public bool Invoke()
		{
		    if ( Constance.GetCurrentTime() >= (startTime + delay))
			{
				if (callback != null)
				{
					callback.Invoke();
				}
				startTime = Constance.GetCurrentTime();
				nowRepeat ++;
				if (repeatCount != 0 && nowRepeat >= repeatCount)
				{
					return true;
				}
			}
			return false;
		}
	}

    
	static public int AddInvokeFunc(float delay, uiTools.Callback callback)
	{
		Dictionary<int, int> ids = new Dictionary<int, int>();
		foreach (int key in Instance.invokeCallBacks.Keys)
		{
			ids[key] = key;
        }
		
		foreach (int key in Instance.invokeCallBackAdds.Keys)
		{
			ids[key] = key;
		}
		
		int emptyId = FuncTools.GetIntDictionaryEmptyId(ids);
		_InvokeItem item = new _InvokeItem(emptyId, delay, Constance.GetCurrentTime(), callback);
		Instance.invokeCallBackAdds[emptyId] = item;
		
		return emptyId;
	}

	/// <summary>
	/// Same as AddInvokeFuncRepeat, but repeatCount has no default; 0 makes the timer endless, and
	/// a negative count fires once.
	/// </summary>
	static public int AddInvokeFunc(float delay, uiTools.Callback callback, int repeatCount)
	{
		Dictionary<int, int> ids = new Dictionary<int, int>();
		foreach (int key in Instance.invokeCallBacks.Keys)
		{
			ids[key] = key;
		}
		
		foreach (int key in Instance.invokeCallBackAdds.Keys)
		{
			ids[key] = key;
		}
		
		int emptyId = FuncTools.GetIntDictionaryEmptyId(ids);
		_InvokeItem item = new _InvokeItem(emptyId, delay, Constance.GetCurrentTime(), callback, repeatCount);
		Instance.invokeCallBackAdds[emptyId] = item;
		
		return emptyId;
	}

	/// <summary>
	/// The default repeatCount of 0 makes Invoke repeat until RemoveInvokeFunc is called.
	/// </summary>
	static public int AddInvokeFuncRepeat(float delay, uiTools.Callback callback, int repeatCount = 0)
	{
		Dictionary<int, int> ids = new Dictionary<int, int>();
		foreach (int key in Instance.invokeCallBacks.Keys)
		{
			ids[key] = key;
		}
		
		foreach (int key in Instance.invokeCallBackAdds.Keys)
		{
			ids[key] = key;
		}
		
		int emptyId = FuncTools.GetIntDictionaryEmptyId(ids);
		_InvokeItem item = new _InvokeItem(emptyId, delay, Constance.GetCurrentTime(), callback, repeatCount);
		Instance.invokeCallBackAdds[emptyId] = item;
		
		return emptyId;
	}

	static public void RemoveInvokeFunc(int upId)
	{
		Instance.invokeRemoveIds.Add(upId);
	}

	static public void ResetInvokeFuncTime(int upId)
	{
	    // upId must already be in the active dictionary; an id added this frame stays in
	    // invokeCallBackAdds until _HandleInvokeFuncs merges it, and indexing it here throws
	    // KeyNotFoundException. The same holds for ChangeInvokeFunc.
	    Instance.invokeCallBacks[upId].startTime = Constance.GetCurrentTime();
	}

	static public void ChangeInvokeFunc(int upId, uiTools.Callback callback)
	{
		Instance.invokeCallBacks[upId].callback = callback;
	}
	
	private Dictionary<int, _InvokeItem> invokeCallBacks = new Dictionary<int, _InvokeItem>();
	private List<int> invokeRemoveIds = new List<int>();
	private Dictionary<int, _InvokeItem> invokeCallBackAdds = new Dictionary<int, _InvokeItem>();

	private void _HandleInvokeFuncs()
	{
		if (invokeRemoveIds.Count > 0)
		{
			foreach (int id in invokeRemoveIds)
			{
				invokeCallBacks[id] = null;
				invokeCallBacks.Remove(id);
			}
			invokeRemoveIds.Clear();
		}
		
		if (invokeCallBackAdds.Keys.Count > 0)
		{
			foreach (int id in invokeCallBackAdds.Keys)
			{
				invokeCallBacks[id] = invokeCallBackAdds[id];
			}
			invokeCallBackAdds.Clear();
		}
		
		foreach (int id in invokeCallBacks.Keys)
		{
			_InvokeItem item = invokeCallBacks[id];
			
			if (item.Invoke() == true)
			{
				// Only queues the id, so invokeCallBacks is not modified during enumeration; the
				// finished item is dropped at the start of the next call, before Invoke can run
				// again.
				RemoveInvokeFunc(id);
			}
		}
	}

	private void _HandleUpdateFuncs()
	{
		if (updateRemoveIds.Count > 0)
		{
			foreach (int id in updateRemoveIds)
			{
				updateCallBacks[id] = null;
				updateCallBacks.Remove(id);
			}
			updateRemoveIds.Clear();
		}

		if (updateCallBackAdds.Keys.Count > 0)
		{
			foreach (int id in updateCallBackAdds.Keys)
			{
				updateCallBacks[id] = updateCallBackAdds[id];
			}
			updateCallBackAdds.Clear();
		}

		foreach (int id in updateCallBacks.Keys)
		{
			uiTools.Callback callback = updateCallBacks[id];
			if (callback != null)
			{
				callback();
			}
		}
	}
	//end update manager

	//gui callback
	private bool grab = false;
	private uiTools.Callback grabCallback = null;

	void OnGUI()
	{
		// Only one callback can wait here: a second AddOnGUICallback before the next OnGUI
		// replaces the first, which never runs.
		if (grab)
		{
			if (grabCallback != null)
			{
				grabCallback();
				grabCallback = null;
			}
			
			grab = false;
		}
	}

	// Adds command to be run once on the next OnGUI call.
	static public void AddOnGUICallback(uiTools.Callback callb)
	{
		Instance.grabCallback = callb;
		Instance.grab = true;
	}
	//end gui callback

	//WaitForEndOfFrame callback
	private static uiTools.Callback wdeofCallback = null;
	
	
	/// <summary>
	/// The static slot is read after the frame ends. If two callbacks are added in one frame, both
	/// coroutines see the latest: the first runs and clears it, and the second finds null.
	/// </summary>
	static private IEnumerator WaitForEndOfFrameEvent()
	{
		yield return new WaitForEndOfFrame();
		if (wdeofCallback != null)
		{
			wdeofCallback();
			wdeofCallback = null;
		}
	}

	// Adds command to be run once at the end of the current frame.
	static public void AddOnWaitForEndOfFrameCallback(uiTools.Callback callb)
	{
		wdeofCallback = callb;
		Instance.StartCoroutine(WaitForEndOfFrameEvent());
	}
	//end WaitForEndOfFrame callback
}
