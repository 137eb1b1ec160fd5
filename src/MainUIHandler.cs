using UnityEngine;
using Jalrinor.Cs;
using Jalrinor.Tasks;
using Jalrinor.UI;

/// <summary>
/// Handles the main menu's own buttons while canClick is true.
/// </summary>
public class MainUIHandler : MonoBehaviour
{
	public bool canClick = true;

	void Start()
	{
		UIActionHandler.Instance.onHandleAction += OnHandleAction;
	}

	void OnDestroy()
	{
		UIActionHandler.Instance.onHandleAction -= OnHandleAction;
	}

	bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
	{
		if(!canClick)
		{
			return false;
		}
		switch(uiEvent.name)
		{
			case "mainmenu_01_mission01":
				ShooterUIManager.Instance.Next("STATE_LEVEL");
				return true;
			case "ready_01_btn05":
				ShooterUIManager.Instance.Next("STATE_WEAPON", ShooterData.Instance.Weapon1());
				return true;
			case "ready_01_start01":
				canClick = false;
				ShooterUIManager.Instance.canBack = false;
				TaskManager.Instance.Submit(new UIStartMission(ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying").missionInfo));
				return true;
			case "level_01_btnnext":
				TaskManager.Instance.Submit(new UIMissionGroupNext(true));
				return true;
			case "level_01_btnlast":
				TaskManager.Instance.Submit(new UIMissionGroupNext(false));
				return true;
			case "weapon_01_btn31":
			case "weapon_01_btn32":
			case "weapon_01_btn33":
			case "weapon_01_btn34":
				// The part buttons make parts 0 to 3 current; the fragment missions follow.
				GameObjectPool.Instance.FindComponent<WeaponGoList>("_UI").currentPart = uiEvent.name[uiEvent.name.Length - 1] - '1';
				GameObjectPool.Instance.FindComponent<PartFragAdapter>("_UI").Reset();
				return true;
		}
		return false;
	}
}
