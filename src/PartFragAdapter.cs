/*
 * Lists the missions that yield the fragment type needed to upgrade the weapon part selected in
 * the WeaponGoList, and lets the player start one of them.
 */
using UnityEngine;
using Jalrinor.UI;
using Jalrinor.Excel;
using Jalrinor.Scenes;
using Jalrinor.Cs;


public class PartFragAdapter : AbsListAdapter<MissionInfo> {
	public UISprite icon;
	public UILabel title;

	public override void Reset() {
		// Items are rebuilt from the selected weapon and part before base.Reset, so the list
		// follows the part currently chosen.
		WeaponGoList weaponGoList = GameObjectPool.Instance.FindComponent<WeaponGoList>("_UI");
		string partFragType = weaponGoList.weaponInfo.GetUpPriceType(weaponGoList.currentPart);
		Items = ShooterData.Instance.GetPartFragMission(partFragType);
		
		base.Reset();
	}
	
	public override void ResetView (int index, GameObject view) {
		MissionInfo item = GetItem(index);
		if(item != null) {
			view.SetActiveRecursively(true);
			
			UILabel txtLabel = GetViewComponent<UILabel>(view, "missiondialog_text3");
			txtLabel.text = "Chapter" + item.mission_group;
			// The chapter text is set but its label is disabled, so only the mission name shows.
			txtLabel.enabled = false;
			
			UILabel titleLabel = GetViewComponent<UILabel>(view, "missiondialog_text4");
			titleLabel.text = item.name;
			
			NGUIClick ngUIWidgetClick = GetViewComponent<NGUIClick>(view, "missiondialog_btn01");
			// Clearing first keeps repeated ResetView calls from stacking OnClick handlers; obj
			// carries the row's mission.
			ngUIWidgetClick.ClearListener();
			ngUIWidgetClick.obj =  item;
			ngUIWidgetClick.onClick += OnClick;
		}
		else {
			view.SetActiveRecursively(false);
		}
	}
	
	private void OnClick(GameObject go, object obj) {
		if(obj != null) {
			MissionInfo missionInfo = (MissionInfo)obj;
			if(missionInfo.IsAvailable()) {
				GameContext.Instance.tmp_current_mission = missionInfo.ID;
				PlayingSceneParam playingSceneParam = new PlayingSceneParam();
				playingSceneParam.missionInfo = missionInfo;
				SceneManager.Instance.SetSceneParam("ShooterPlaying", playingSceneParam);
				// Last runs before Next("STATE_READY"), unlike the mission list click, which calls
				// Next alone; unavailable missions ignore the click.
				ShooterUIManager.Instance.Last();
				ShooterUIManager.Instance.Next("STATE_READY", missionInfo);
			}
		}
	}
}
