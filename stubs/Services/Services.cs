// Stand-ins for outside services: the analytics agent (records and logs each event), the
// feature-view ad platform (logs what it is asked to show) and the device level query (settable,
// high unless set). They decide nothing.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAgent
{
	public static List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		lock(events)
		{
			events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters));
		}
		Debug.Log("analytics: " + eventName + " " + string.Join(" ", parameters));
	}
}

public static class Platform
{
	public const int LAND_BOTTOM = 1;

	public static void ShowFeatureviewRect(int position)
	{
		Debug.Log("ads: feature view at " + position);
	}
}

public static class SysInfoManager
{
	public static bool IsSysLevelHigh = true;
}
