using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// The battle's state: the player's controller, this frame's game time and the battle's event.
/// </summary>
public class GameManager : SingletonScript<GameManager>
{
	public AbsCombatantController inputController;
	public GameEvent.GameEventType currentEvent = GameEvent.GameEventType.GameReady;

	public float DeltaTime
	{
		get { return Time.deltaTime; }
	}
}
