using UnityEngine;

/// <summary>
/// The game's save store, kept in PlayerPrefs. An int value has up to maxIndex slots (the
/// StorageConfig asset at Resources "StorageConfig", else 4): slot 0 is stored under the key
/// itself and slot n under "key#n". Career stats use the slots as overall, local, online quick
/// play and online ranked. Bools are ints 0/1 and strings are plain PlayerPrefs strings under the
/// key. Every write reaches PlayerPrefs at once; CommitLocalChanges saves them to disk.
/// </summary>
public static class Storage
{
	static int MaxSlots
	{
		get
		{
			StorageConfig config = Resources.Load<StorageConfig>("StorageConfig");
			return config != null ? config.maxIndex : 4;
		}
	}

	static string SlotKey(string key, int slot)
	{
		return slot == 0 ? key : key + "#" + slot;
	}

	/// <summary>
	/// Reads one slot. A key written with a single value reads that value whatever the slot; a key
	/// never written reads the second argument, which single-value callers use as their default
	/// (GetInt("StoryStage", -1)).
	/// </summary>
	public static int GetInt(string key, int slot = 0)
	{
		if (slot > 0 && PlayerPrefs.HasKey(SlotKey(key, slot)))
			return PlayerPrefs.GetInt(SlotKey(key, slot));
		if (PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetInt(key);
		return slot;
	}

	/// <summary>Fills values[i] with slot i; slots never written read 0.</summary>
	public static void GetInt(string key, int[] values)
	{
		for (int i = 0; i < values.Length; i++)
			values[i] = i < MaxSlots ? PlayerPrefs.GetInt(SlotKey(key, i), 0) : 0;
	}

	/// <summary>Sets slot i to values[i]; slots not given keep their value.</summary>
	public static void SetInt(string key, params int[] values)
	{
		int max = MaxSlots;
		for (int i = 0; i < values.Length && i < max; i++)
			PlayerPrefs.SetInt(SlotKey(key, i), values[i]);
	}

	/// <summary>Adds values[i] to slot i.</summary>
	public static void AddInt(string key, params int[] values)
	{
		int max = MaxSlots;
		for (int i = 0; i < values.Length && i < max; i++)
			PlayerPrefs.SetInt(SlotKey(key, i), PlayerPrefs.GetInt(SlotKey(key, i), 0) + values[i]);
	}

	/// <summary>Adds value to one slot: AddInt("time_played", 2, 1) adds a minute to slot 2.</summary>
	public static void AddInt(string key, int slot, int value)
	{
		if (slot >= 0 && slot < MaxSlots)
			PlayerPrefs.SetInt(SlotKey(key, slot), PlayerPrefs.GetInt(SlotKey(key, slot), 0) + value);
	}

	public static bool GetBool(string key, bool defaultValue = false)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static string GetString(string key, string defaultValue = null)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void CommitLocalChanges()
	{
		PlayerPrefs.Save();
	}
}
