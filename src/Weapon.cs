using UnityEngine;

/// <summary>
/// A combatant's weapon; weaponIndex picks its row of the data's weapons.
/// </summary>
public class Weapon : AbsItem
{
	public int weaponIndex;
	public WeaponInfo weaponInfo;

	void Awake()
	{
		weaponInfo = ShooterData.Instance.GetWeaponInfos()[weaponIndex];
	}
}
