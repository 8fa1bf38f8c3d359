/*
 * Wraps the saved player data: each getter reads one PlayerPrefs key with a default, and each
 * setter writes it back. Characters and themes count as locked until their key says otherwise, and
 * flags are stored as 1 or 0. The random picks choose uniformly among unlocked ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved player data, kept in PlayerPrefs.
/// </summary>
public static class UserData
{
	/// <summary>
	/// There are 19 characters and 9 themes. themeColors must have exactly ThemeNum entries, one
	/// per theme id.
	/// </summary>
	public const int CharNum = 19;
	public const int ThemeNum = 9;

	private static readonly Color[] themeColors = new Color[ThemeNum]
	{
		new Color(0.96f, 0.55f, 0.42f), new Color(0.98f, 0.77f, 0.35f), new Color(0.55f, 0.8f, 0.45f),
		new Color(0.4f, 0.75f, 0.8f), new Color(0.45f, 0.6f, 0.9f), new Color(0.65f, 0.5f, 0.85f),
		new Color(0.9f, 0.5f, 0.7f), new Color(0.6f, 0.6f, 0.6f), new Color(0.35f, 0.45f, 0.55f)
	};

	public static int GetMoney() { return PlayerPrefs.GetInt("money", 0); }
	public static void SetMoney(int money) { PlayerPrefs.SetInt("money", money); }
	public static void AddMoney(int money) { SetMoney(GetMoney() + money); }

	/// <summary>
	/// Takes the money and returns true only when there is enough of it.
	/// </summary>
	public static bool ConsumeMoney(int money)
	{
		// With 50 held, asking for 80 returns false and leaves 50. Asking for 50 returns true and
		// leaves 0.
		if (GetMoney() < money)
		{
			return false;
		}
		AddMoney(-money);
		return true;
	}

	public static int GetHighestScore() { return PlayerPrefs.GetInt("highestScore", 0); }
	public static void SetHighestScore(int score) { PlayerPrefs.SetInt("highestScore", score); }

	public static int GetGiftBagCount() { return PlayerPrefs.GetInt("giftBagCount", 0); }
	public static void SetGiftBagCount(int count) { PlayerPrefs.SetInt("giftBagCount", count); }

	/// <summary>
	/// With no key saved the default is 1, so ads count as on.
	/// </summary>
	public static bool HasAds() { return PlayerPrefs.GetInt("ads", 1) == 1; }
	public static void SetAdsState(bool hasAds) { PlayerPrefs.SetInt("ads", hasAds ? 1 : 0); }

	/// <summary>
	/// Keys look like charLocked0. The default of 1 keeps every id locked, id 0 included, until
	/// SetCharState(id, false) is called.
	/// </summary>
	public static bool IsCharLocked(int id) { return PlayerPrefs.GetInt("charLocked" + id, 1) == 1; }
	public static void SetCharState(int id, bool locked) { PlayerPrefs.SetInt("charLocked" + id, locked ? 1 : 0); }
	public static bool IsThemeLocked(int id) { return PlayerPrefs.GetInt("themeLocked" + id, 1) == 1; }
	public static void SetThemeState(int id, bool locked) { PlayerPrefs.SetInt("themeLocked" + id, locked ? 1 : 0); }

	public static int GetCurrentSelectedCharID() { return PlayerPrefs.GetInt("selectedChar", 0); }
	public static void SetCurrentSelectedCharID(int id) { PlayerPrefs.SetInt("selectedChar", id); }
	public static int GetCurrentSelectedThemeID() { return PlayerPrefs.GetInt("selectedTheme", 0); }
	public static void SetCurrentSelectedThemeID(int id) { PlayerPrefs.SetInt("selectedTheme", id); }

	public static bool IsRandomChar() { return PlayerPrefs.GetInt("randomChar", 0) == 1; }
	public static void SetRandomChar(bool random) { PlayerPrefs.SetInt("randomChar", random ? 1 : 0); }
	public static bool IsRandomTheme() { return PlayerPrefs.GetInt("randomTheme", 0) == 1; }
	public static void SetRandomTheme(bool random) { PlayerPrefs.SetInt("randomTheme", random ? 1 : 0); }

	/// <summary>
	/// Both random picks need at least one unlocked id: with none, the list is empty and indexing
	/// it throws.
	/// </summary>
	public static int GetRandomCharID() { return RandomUnlocked(CharNum, IsCharLocked); }
	public static int GetRandomThemeID() { return RandomUnlocked(ThemeNum, IsThemeLocked); }
	public static int GetOwnCharNum() { return Unlocked(CharNum, IsCharLocked).Count; }
	public static int GetOwnThemeNum() { return Unlocked(ThemeNum, IsThemeLocked).Count; }

	public static Color GetThemeColor(int id) { return themeColors[id]; }

	/// <summary>
	/// Now, in Unix seconds.
	/// </summary>
	public static long GetTime() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

	/// <summary>
	/// Erases every key, so all defaults return: money 0, best 0, everything locked, ads on.
	/// </summary>
	public static void Clear() { PlayerPrefs.DeleteAll(); }

	private static List<int> Unlocked(int count, Func<int, bool> isLocked)
	{
		List<int> ids = new List<int>();
		for (int i = 0; i < count; i++)
		{
			if (!isLocked(i))
			{
				ids.Add(i);
			}
		}
		return ids;
	}

	private static int RandomUnlocked(int count, Func<int, bool> isLocked)
	{
		List<int> ids = Unlocked(count, isLocked);
		// The int Range excludes its max, so each unlocked id is equally likely. For example, with
		// {0, 3, 7} unlocked, each has a 1/3 chance.
		return ids[UnityEngine.Random.Range(0, ids.Count)];
	}
}
