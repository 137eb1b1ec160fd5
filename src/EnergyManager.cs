using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// The player's energy, kept in PlayerPrefs; a new player has maxEnergy.
/// </summary>
public class EnergyManager : SingletonScript<EnergyManager>
{
	public int maxEnergy = 30;

	/// <summary>
	/// Spends count energy; false, spending nothing, when there is not enough.
	/// </summary>
	public bool CostEnergy(int count)
	{
		int energy = PlayerPrefs.GetInt("energy", maxEnergy);
		if(energy < count)
		{
			return false;
		}
		PlayerPrefs.SetInt("energy", energy - count);
		PlayerPrefs.Save();
		return true;
	}
}
