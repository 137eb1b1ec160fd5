using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// The battle's tuning: the idle camera's field of view and the game's time scale.
/// </summary>
public class ShooterGameTricker : SingletonScript<ShooterGameTricker>
{
	public float idleFov = 60;
	public float timeScale = 1;

	void Update()
	{
		Time.timeScale = timeScale;
	}
}
