using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// The mission dialog on the loading panel. It is enabled when loading stops; a click then closes
/// the panel and the battle starts.
/// </summary>
public class ShooterSceneLoadingMission : MonoBehaviour
{
	public UILabel title;
	public UILabel info;

	void Start()
	{
		Reset();
	}

	/// <summary>
	/// Fills the dialog from the playing scene's mission.
	/// </summary>
	public void Reset()
	{
		MissionInfo missionInfo = ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying").missionInfo;
		title.text = missionInfo.name;
		info.text = missionInfo.mission_info;
	}

	void OnClick()
	{
		if(enabled)
		{
			GameObjectPool.Instance.Find("loading_01panel").SetActiveRecursively(false);
			GameManager.Instance.currentEvent = GameEvent.GameEventType.GameStart;
		}
	}
}
