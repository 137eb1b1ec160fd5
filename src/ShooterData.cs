using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// The game data from Resources/ShooterData, with the player's changed mission and item rows
/// saved under persistentDataPath and read back on load.
/// </summary>
public class ShooterData : Singleton<ShooterData>
{
	private class Tables
	{
		public List<MissionInfo> missions;
		public List<MissionGroup> groups;
		public List<ItemInfo> items;
		public List<RewardInfo> rewards;
		public List<WeaponInfo> weapons;
		public List<SkillInfo> skills;
		public List<LevelInfo> levels;
	}

	private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
	private Tables tables;

	public ShooterData()
	{
		tables = JsonSerializer.Deserialize<Tables>(Resources.Load<TextAsset>("ShooterData").text, options);
		tables.missions = Read("missions.json", tables.missions);
		tables.items = Read("items.json", tables.items);
	}

	private static List<T> Read<T>(string file, List<T> rows)
	{
		string path = Path.Combine(Application.persistentDataPath, file);
		return File.Exists(path) ? JsonSerializer.Deserialize<List<T>>(File.ReadAllText(path), options) : rows;
	}

	private void Save<T>(string file, List<T> rows)
	{
		lock(this)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(Path.Combine(Application.persistentDataPath, file), JsonSerializer.Serialize(rows, options));
		}
	}

	public List<MissionInfo> GetMissionInfos()
	{
		return tables.missions;
	}

	/// <summary>
	/// The mission after id in the data's order; null after the last.
	/// </summary>
	public MissionInfo GetNextMissionInfo(string id)
	{
		int index = tables.missions.FindIndex(m => m.ID == id);
		return index >= 0 && index + 1 < tables.missions.Count ? tables.missions[index + 1] : null;
	}

	public int GetMissionStarCount()
	{
		int stars = 0;
		foreach(MissionInfo missionInfo in tables.missions)
		{
			stars += missionInfo.GetFinishedTaskCount();
		}
		return stars;
	}

	/// <summary>
	/// The missions that drop the given fragment item.
	/// </summary>
	public List<MissionInfo> GetPartFragMission(string fragType)
	{
		return tables.missions.FindAll(m => m.drop_item1 == fragType || m.drop_item2 == fragType || m.drop_item3 == fragType);
	}

	public MissionGroup GetExtraMissionGroup(string groupId)
	{
		return tables.groups.Find(g => g.ID == groupId);
	}

	public bool IsNeedDownload(string groupId)
	{
		MissionGroup group = GetExtraMissionGroup(groupId);
		return group != null && !string.IsNullOrEmpty(group.download_urls);
	}

	/// <summary>
	/// True when every pack of the group is on disk.
	/// </summary>
	public bool IsDownloaded(string groupId)
	{
		MissionGroup group = GetExtraMissionGroup(groupId);
		foreach(string url in group.download_urls.Split(','))
		{
			if(!File.Exists(group.PackPath(url)))
			{
				return false;
			}
		}
		return true;
	}

	public ItemInfo GetItemInfo(string id)
	{
		return tables.items.Find(i => i.ID == id);
	}

	/// <summary>
	/// The reward table's rows for rewardId, count times over; granted to the player when grant
	/// is true.
	/// </summary>
	public List<RewardInfo> Reward(string rewardId, int count, bool grant)
	{
		List<RewardInfo> rewards = new List<RewardInfo>();
		foreach(RewardInfo row in tables.rewards.FindAll(r => r.ID == rewardId))
		{
			RewardInfo reward = new RewardInfo();
			reward.ID = rewardId;
			reward.ItemInfo_ID = row.ItemInfo_ID;
			reward.rewardCount = row.rewardCount * count;
			rewards.Add(reward);
			if(grant)
			{
				UpdateItemInfo("Reward", reward.ItemInfo_ID, reward.rewardCount, false, false);
			}
		}
		return rewards;
	}

	/// <summary>
	/// Adds count of the item to the player's items and saves them.
	/// </summary>
	public void UpdateItemInfo(string source, string itemId, int count, bool isBought, bool isSynced)
	{
		lock(this)
		{
			GetItemInfo(itemId).count += count;
		}
		Save("items.json", tables.items);
		Debug.Log("items: " + itemId + " +" + count + " from " + source);
	}

	/// <summary>
	/// Saves a changed mission row.
	/// </summary>
	public void Update<T>(T row)
	{
		Save("missions.json", tables.missions);
	}

	public List<WeaponInfo> GetWeaponInfos()
	{
		return tables.weapons;
	}

	public WeaponInfo Weapon1()
	{
		return tables.weapons[0];
	}

	public List<SkillInfo> GetRandomSkills()
	{
		return tables.skills;
	}

	/// <summary>
	/// The xp that fills a level.
	/// </summary>
	public int GetLevelExp(int level)
	{
		return tables.levels.Find(l => l.level == level).exp;
	}

	public int GetMaxLevel()
	{
		return tables.levels[tables.levels.Count - 1].level;
	}

	public static string GetMilitaryIcon(int rank)
	{
		return "UI/All0.rank_" + rank.ToString("00");
	}
}
