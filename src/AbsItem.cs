using UnityEngine;

/// <summary>
/// Base of the battle's items: combatants and what they carry.
/// </summary>
public abstract class AbsItem : MonoBehaviour
{
}
