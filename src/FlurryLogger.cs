/*
 * Each public method sends one analytics event, named after that method, with a tutorial's name or
 * a mission id and day as its values. Log reads the arguments after the event name as alternating
 * name and value pairs and turns each value into a string. For example, Log("Level_Replay", "id",
 * "m1", "day", 3) sends the pairs id m1 and day 3, and a repeated name keeps its last value.
 */
using System.Collections.Generic;
using Jalrinor.Cs;

/// <summary>
/// The game's analytics events, each sent to the analytics agent with its values.
/// </summary>
public class FlurryLogger : Singleton<FlurryLogger>
{
	public void Tutorial_start(string name)
	{
		Log("Tutorial_start", "name", name);
	}

	public void Tutorial_Complete(string name)
	{
		Log("Tutorial_Complete", "name", name);
	}

	public void Level_Play_First(string id, int day)
	{
		Log("Level_Play_First", "id", id, "day", day);
	}

	public void Level_Replay(string id, int day)
	{
		Log("Level_Replay", "id", id, "day", day);
	}

	public void Level_Complete_First(string id, int day)
	{
		Log("Level_Complete_First", "id", id, "day", day);
	}

	public void Level_Failed(string id, int day)
	{
		Log("Level_Failed", "id", id, "day", day);
	}

	public void Download_pack(string id, int day)
	{
		Log("Download_pack", "id", id, "day", day);
	}

	private void Log(string eventName, params object[] pairs)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		for(int i = 0; i < pairs.Length; i += 2)
		{
			parameters[(string)pairs[i]] = pairs[i + 1].ToString();
		}
		FlurryAgent.LogEvent(eventName, parameters);
	}
}
