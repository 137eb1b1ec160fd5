using com.veltevia.gameserver.data;
using Jalrinor.Scenes;

/// <summary>
/// Base of the parameters one scene hands to the next through the SceneManager.
/// </summary>
public class ShooterSceneParam
{
	public static T GetSceneParam<T>(string sceneName) where T : ShooterSceneParam
	{
		return SceneManager.Instance.GetSceneParam(sceneName) as T;
	}
}

/// <summary>
/// What the playing scene plays: a mission, or a match against another player.
/// </summary>
public class PlayingSceneParam : ShooterSceneParam
{
	public MissionInfo missionInfo;
	public PlayerInfo enemyInfo;
	public PlayerInfo playerInfo;
}
