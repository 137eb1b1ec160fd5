/*
 * Holds the game's named settings and counters behind typed properties. Each property reads
 * through Get and writes through Set, passing its own current value as the old one. Get and Set
 * choose the storage by key prefix: stored keys go to PlayerPrefs as strings, and the others go to
 * an in-memory dictionary that lasts only for this run. Set returns early when nothing changes;
 * otherwise it calls the single combined listener built for that key by RegisterKvListener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// The game's key-values. Keys starting st_, tutorials_, setting_ or player_ are kept in
/// PlayerPrefs and survive a restart; the others (tmp_, og_, newquest) live for this run only.
/// Setting a value to something new calls the listeners of its key.
/// </summary>
public class GameContext : Singleton<GameContext>
{
	/// <summary>
	/// Listeners receive the key, the old and new values and any messages; the property setters
	/// pass no messages.
	/// </summary>
	public delegate void KvListener<T>(string key, T oldValue, T newValue, params object[] messages);

	private Dictionary<string, object> values = new Dictionary<string, object>();
	/// <summary>
	/// One delegate per key, combined from every handler registered under it.
	/// </summary>
	private Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

	/// <summary>
	/// Writing a property's default while nothing is stored counts as no change: setting
	/// tutorials_all to true reads true as the old value, so Set writes nothing and calls no
	/// listener.
	/// </summary>
	public bool tutorials_all { get { return Get("tutorials_all", true); } set { Set("tutorials_all", tutorials_all, value); } }
	public bool tutorials_mission { get { return Get("tutorials_mission", false); } set { Set("tutorials_mission", tutorials_mission, value); } }
	public bool tutorials_upgrade { get { return Get("tutorials_upgrade", false); } set { Set("tutorials_upgrade", tutorials_upgrade, value); } }
	public int st_finish_totourial { get { return Get("st_finish_totourial", 0); } set { Set("st_finish_totourial", st_finish_totourial, value); } }
	public int st_install_day { get { return Get("st_install_day", 0); } set { Set("st_install_day", st_install_day, value); } }
	public int st_star_count { get { return Get("st_star_count", 0); } set { Set("st_star_count", st_star_count, value); } }
	public int player_level { get { return Get("player_level", 1); } set { Set("player_level", player_level, value); } }
	public int player_exp { get { return Get("player_exp", 0); } set { Set("player_exp", player_exp, value); } }
	public bool setting_moregames { get { return Get("setting_moregames", true); } set { Set("setting_moregames", setting_moregames, value); } }
	public string tmp_current_mission { get { return Get<string>("tmp_current_mission", null); } set { Set("tmp_current_mission", tmp_current_mission, value); } }
	public int tmp_failed { get { return Get("tmp_failed", 0); } set { Set("tmp_failed", tmp_failed, value); } }
	public bool tmp_energy_free { get { return Get("tmp_energy_free", false); } set { Set("tmp_energy_free", tmp_energy_free, value); } }
	public bool og_win { get { return Get("og_win", false); } set { Set("og_win", og_win, value); } }
	public bool newquest { get { return Get("newquest", false); } set { Set("newquest", newquest, value); } }

	/// <summary>
	/// Stores the day of the first run, counted from 1970-01-01, as st_install_day.
	/// </summary>
	public GameContext()
	{
		if(!PlayerPrefs.HasKey("st_install_day"))
		{
			// This runs only on the first run, because later runs find the key and keep the first
			// day; the setter stores it in PlayerPrefs because the key starts with st_.
			st_install_day = (DateTime.Today - DateTime.UnixEpoch).Days;
		}
	}

	private static bool IsStored(string key)
	{
		// tutorials_all, tutorials_mission and tutorials_upgrade all match tutorials_, so all
		// three persist.
		return key.StartsWith("st_") || key.StartsWith("tutorials_") || key.StartsWith("setting_") || key.StartsWith("player_");
	}

	private T Get<T>(string key, T defaultValue)
	{
		object value;
		if(IsStored(key))
		{
			// The property's default is used only while the key is missing, so player_level reads
			// 1 until a level is written.
			return PlayerPrefs.HasKey(key) ? GetKvPref<T>(key) : defaultValue;
		}
		// Run-only values come back by a direct cast of the stored object.
		return values.TryGetValue(key, out value) ? (T)value : defaultValue;
	}

	private void Set<T>(string key, T oldValue, T newValue, params object[] messages)
	{
		// Equal values end here, so listeners see only real changes and nothing is written.
		if(Equals(oldValue, newValue))
		{
			return;
		}
		if(IsStored(key))
		{
			SetKvPref(key, newValue);
		}
		else
		{
			values[key] = newValue;
		}
		Delegate listener;
		// After the last handler is removed the key can hold null, which is skipped here; the cast
		// needs handlers registered with the key's own value type T.
		if(listeners.TryGetValue(key, out listener) && listener != null)
		{
			((KvListener<T>)listener)(key, oldValue, newValue, messages);
		}
	}

	public void RegisterKvListener<T>(string key, KvListener<T> handler)
	{
		Delegate listener;
		listeners.TryGetValue(key, out listener);
		// Combining with a missing entry gives the handler alone.
		listeners[key] = Delegate.Combine(listener, handler);
	}

	public void UnregisterKvListener<T>(string key, KvListener<T> handler)
	{
		Delegate listener;
		if(listeners.TryGetValue(key, out listener))
		{
			// Removing a handler that was never added leaves the entry as it was.
			listeners[key] = Delegate.Remove(listener, handler);
		}
	}

	/// <summary>
	/// A stored preference under any key; the type's default when there is none.
	/// </summary>
	public T GetKvPref<T>(string key)
	{
		// Reads a value back from the string that SetKvPref wrote: 5 is stored as "5" and comes
		// back as int 5, and a bool is stored as True or False.
		return PlayerPrefs.HasKey(key) ? (T)Convert.ChangeType(PlayerPrefs.GetString(key), typeof(T)) : default(T);
	}

	public void SetKvPref<T>(string key, T value)
	{
		// Every write is saved at once.
		PlayerPrefs.SetString(key, Convert.ToString(value));
		PlayerPrefs.Save();
	}
}
