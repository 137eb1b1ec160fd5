using UnityEngine;

/// <summary>
/// Base of what controls a combatant; the player's one receives the battle view's drags.
/// </summary>
public abstract class AbsCombatantController : AbsItem
{
	public Weapon weapon;

	public abstract void OnDrag(GameObject go, Vector2 delta);
}
