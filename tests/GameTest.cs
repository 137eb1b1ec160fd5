using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Jalrinor.Cs;
using Jalrinor.Scenes;
using Jalrinor.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game in the example host, with its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected string dataPath = Path.Combine(Path.GetTempPath(), "shooter-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Restart();
	}

	public void Dispose()
	{
		// The game's worker threads finish their saves before the next run's folder is set.
		for(int i = 0; i < 100 && ThreadPool.PendingWorkItemCount > 0; i++)
		{
			Thread.Sleep(10);
		}
		lock(ShooterData.Instance)
		{
		}
		Engine.Reset();
		try
		{
			Directory.Delete(dataPath, true);
		}
		catch(IOException)
		{
			// Missing, or a worker thread is still saving into it: the temporary folder stays.
		}
	}

	/// <summary>
	/// A player who has done both tutorials, back in the main menu.
	/// </summary>
	protected void Veteran()
	{
		GameContext.Instance.tutorials_mission = true;
		GameContext.Instance.tutorials_upgrade = true;
		Restart();
	}

	/// <summary>
	/// What a new process would have: no singletons, the game's statics at their start values.
	/// </summary>
	protected void Restart()
	{
		Engine.Reset();
		foreach(Type type in typeof(GameContext).Assembly.GetTypes())
		{
			if(type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
			{
				type.BaseType.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			}
		}
		typeof(UIStartMission).GetField("lastTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		UnityEngine.Random.seed = 1;
		SysInfoManager.IsSysLevelHigh = true;
		FlurryAgent.events.Clear();
		Program.Start(dataPath);
	}

	protected static void Do(params string[] commands)
	{
		foreach(string command in commands)
		{
			Assert.Null(Program.Execute(command));
		}
	}

	protected static GameObject Go(string name)
	{
		return GameObjectPool.Instance.Find(name);
	}

	/// <summary>
	/// The component on the object a name or a path "name/child/child" finds.
	/// </summary>
	protected static T Get<T>(string path) where T : class
	{
		return Program.Find(path).GetComponent<T>();
	}

	protected static void Shows(params string[] lines)
	{
		List<string> screen = Program.Screen();
		foreach(string line in lines)
		{
			Assert.Contains(line, screen);
		}
	}

	protected static void Hides(params string[] lines)
	{
		List<string> screen = Program.Screen();
		foreach(string line in lines)
		{
			Assert.DoesNotContain(line, screen);
		}
	}

	/// <summary>
	/// Runs frames, giving worker threads wall-clock time, until the condition holds.
	/// </summary>
	protected static void Until(Func<bool> done)
	{
		for(int i = 0; i < 300 && !done(); i++)
		{
			Thread.Sleep(10);
			Engine.Frame();
		}
		Assert.True(done());
	}

	/// <summary>
	/// Whether the game has logged the line; worker threads log too.
	/// </summary>
	protected static bool Logged(string line)
	{
		lock(Engine.log)
		{
			return Engine.log.Contains(line);
		}
	}

	protected static List<string> Events(string name)
	{
		lock(FlurryAgent.events)
		{
			return FlurryAgent.events.Where(e => e.Key == name).Select(e => string.Join(" ", e.Value.Values)).ToList();
		}
	}

	protected static void Submit(ITask task)
	{
		TaskManager.Instance.Submit(task);
	}

	protected static MissionInfo Mission(string id)
	{
		return ShooterData.Instance.GetMissionInfos().Find(m => m.ID == id);
	}

	/// <summary>
	/// The battle of a mission as UIStartMission leaves it: its scene loaded with its parameter and
	/// the mission dialog waiting for a click.
	/// </summary>
	protected static PlayingSceneParam Battle(string missionId)
	{
		PlayingSceneParam param = new PlayingSceneParam();
		param.missionInfo = Mission(missionId);
		SceneManager.Instance.SetSceneParam("ShooterPlaying", param);
		Engine.LoadLevel(param.missionInfo.mission_scene);
		new UIStartMission.LoadListener().OnStopLoading();
		Engine.Frame();
		return param;
	}
}
