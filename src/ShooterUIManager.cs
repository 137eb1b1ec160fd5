using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Jalrinor.Cs;
using Jalrinor.UI;

/// <summary>
/// Moves the UI between its states. No current state means the main menu alone.
/// </summary>
public class ShooterUIManager : SingletonScript<ShooterUIManager>
{
	/// <summary>
	/// While true, the back key moves to the current state's LastState.
	/// </summary>
	public bool canBack = true;
	private Dictionary<string, AbsUIState> states = new Dictionary<string, AbsUIState>();
	private AbsUIState current;

	void Awake()
	{
		AbsUIState[] all = { new WinState(), new LoseState(), new PvpWinState(), new PvpLoseState(), new MissionListState(), new ReadyState(), new WeaponState(), new LevelupState(), new RateState() };
		foreach(AbsUIState state in all)
		{
			states[state.Key()] = state;
		}
	}

	void Update()
	{
		if(canBack && Input.GetKeyDown(KeyCode.Escape))
		{
			Last();
		}
	}

	public void Next(string key, params object[] messages)
	{
		Next(key, null, null, null, null, true, messages);
	}

	/// <summary>
	/// Moves to the state with that key unless the current one is still busy; with keepHistory the
	/// new state records the old one as where it was entered from (a state entered from itself
	/// keeps the one it had).
	/// </summary>
	public void Next(string key, Action onLeave, Action onLeft, Action onEnter, Action onEntered, bool keepHistory, params object[] messages)
	{
		if(current == null || current.IsAvailable)
		{
			StartCoroutine(Transit(current, states[key], keepHistory, messages));
		}
	}

	public void Last()
	{
		if(current != null && current.IsAvailable && current.LastState != null)
		{
			StartCoroutine(Transit(current, current.LastState, false, new object[0]));
		}
	}

	IEnumerator Transit(AbsUIState from, AbsUIState to, bool keepHistory, object[] messages)
	{
		current = to;
		to.IsAvailable = false;
		if(from != null)
		{
			yield return from.Usurped(to, messages);
		}
		to.Reset(keepHistory && from != to ? from : to.LastState, messages);
		yield return to.Usurp(from, messages);
		to.IsAvailable = true;
	}
}
