/// <summary>
/// An item row; count is how many the player has.
/// </summary>
public class ItemInfo
{
	public string ID;
	public string icon;
	public int count;
}

/// <summary>
/// A row of the reward table: a reward ID gives rewardCount of an item.
/// </summary>
public class RewardInfo
{
	public string ID;
	public string ItemInfo_ID;
	public int rewardCount;
}

public class WeaponInfo
{
	public int type;
	public bool isOwned;
	/// <summary>
	/// The fragment item that upgrading each part costs.
	/// </summary>
	public string[] up_price_types;

	public string GetUpPriceType(int part)
	{
		return up_price_types[part];
	}
}

/// <summary>
/// A skill the ready screen's random button can give.
/// </summary>
public class SkillInfo
{
	public string name;
	public string icon;
	public bool energy_free;
}

public class LevelInfo
{
	public int level;
	public int exp;
}
