/*
 * Fills the ready panel's name, description and two weapon power labels from a MissionInfo; a null
 * mission leaves the labels as they were.
 */
using Jalrinor.Excel;

public class MissionReadyAdapter : UnityEngine.MonoBehaviour {
	public UILabel name;
	public UILabel description;
	public UILabel machinegunPower;
	public UILabel sniperPower;
	
	public void Reset(MissionInfo missionInfo) {
		if(missionInfo != null) {
			name.text = missionInfo.name;
			description.text = missionInfo.mission_info;
			machinegunPower.text = missionInfo.machine_gun_power.ToString();
			sniperPower.text = missionInfo.sniper_power.ToString();
		}
	}
}
