using System.Collections;
using Jalrinor.Cs;
using Jalrinor.UI;

/// <summary>
/// The mission list of the current group.
/// </summary>
public class MissionListState : AbsShooterPanelCoroutineUIState
{
	public override string Key()
	{
		return "STATE_LEVEL";
	}

	public override string GoName()
	{
		return "level_01panel";
	}

	public override IEnumerator Usurp(AbsUIState state, params object[] messages)
	{
		ShowPanel(true);
		GameObjectPool.Instance.FindComponent<MissionGroupAdapter>("_UI").Reset();
		yield break;
	}
}

/// <summary>
/// The ready screen of the MissionInfo passed; without one it keeps what it showed.
/// </summary>
public class ReadyState : AbsShooterPanelCoroutineUIState
{
	public override string Key()
	{
		return "STATE_READY";
	}

	public override string GoName()
	{
		return "ready_01panel";
	}

	public override IEnumerator Usurp(AbsUIState state, params object[] messages)
	{
		ShowPanel(true);
		GameObjectPool.Instance.FindComponent<MissionReadyAdapter>("_UI").Reset(messages.Length > 0 ? messages[0] as MissionInfo : null);
		yield break;
	}
}

/// <summary>
/// The weapon screen of the WeaponInfo passed, with the missions that drop its part's fragment;
/// without one it keeps its current weapon.
/// </summary>
public class WeaponState : AbsShooterPanelCoroutineUIState
{
	public override string Key()
	{
		return "STATE_WEAPON";
	}

	public override string GoName()
	{
		return "weapon_01panel";
	}

	public override IEnumerator Usurp(AbsUIState state, params object[] messages)
	{
		ShowPanel(true);
		WeaponInfo weaponInfo = messages.Length > 0 ? messages[0] as WeaponInfo : null;
		WeaponGoList weaponGoList = GameObjectPool.Instance.FindComponent<WeaponGoList>("_UI");
		weaponGoList.Goto(weaponInfo != null ? ShooterData.Instance.GetWeaponInfos().IndexOf(weaponInfo) : weaponGoList.currentIndex);
		GameObjectPool.Instance.FindComponent<PartFragAdapter>("_UI").Reset();
		yield break;
	}
}

/// <summary>
/// Shows the level the player has just reached; without one it keeps what it showed.
/// </summary>
public class LevelupState : AbsShooterPanelCoroutineUIState
{
	public override string Key()
	{
		return "STATE_LEVELUP";
	}

	public override string GoName()
	{
		return "levelup_01panel";
	}

	public override IEnumerator Usurp(AbsUIState state, params object[] messages)
	{
		ShowPanel(true);
		if(messages.Length > 0)
		{
			NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("levelup_01_lv01"), messages[0].ToString());
		}
		yield break;
	}
}

/// <summary>
/// Asks the player to rate the game.
/// </summary>
public class RateState : AbsShooterPanelCoroutineUIState
{
	public override string Key()
	{
		return "STATE_RATE";
	}

	public override string GoName()
	{
		return "rate_01panel";
	}
}
