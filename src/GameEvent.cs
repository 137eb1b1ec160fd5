/// <summary>
/// Names the battle's events; GameManager starts in GameReady.
/// </summary>
public class GameEvent
{
	public enum GameEventType
	{
		GameReady,
		GameStart,
	}
}
