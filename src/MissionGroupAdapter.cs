using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts one mission group at a time into the mission list; the groups come in the data's order.
/// </summary>
public class MissionGroupAdapter : MonoBehaviour
{
	public MissionInfoAdapter missionInfoAdapter;
	private int currentGroup;

	public void Reset()
	{
		string group = Groups()[currentGroup];
		missionInfoAdapter.Items = ShooterData.Instance.GetMissionInfos().FindAll(m => m.mission_group == group);
		missionInfoAdapter.Reset();
	}

	public void Next()
	{
		if(currentGroup < Groups().Count - 1)
		{
			currentGroup++;
		}
		Reset();
	}

	public void Last()
	{
		if(currentGroup > 0)
		{
			currentGroup--;
		}
		Reset();
	}

	private List<string> Groups()
	{
		List<string> groups = new List<string>();
		foreach(MissionInfo missionInfo in ShooterData.Instance.GetMissionInfos())
		{
			if(!groups.Contains(missionInfo.mission_group))
			{
				groups.Add(missionInfo.mission_group);
			}
		}
		return groups;
	}
}
