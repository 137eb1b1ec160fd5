/*
 * Base class for tasks that do their work in one synchronous OnProccess step. Like its coroutine
 * counterpart, it keeps the GameObjectPool singleton in goPool. It also adds helpers that forward
 * to other singletons: Submit hands a task to TaskManager, and ChangeState and BackState move
 * ShooterUIManager forward to a named state or back to the previous one.
 */
using System.Linq;
using System.Security.Permissions;
using System.Linq.Expressions;
using UnityEngine;
using EZCollection;
using ShooterGameCommon;
using ShooterGameCommon.Ext;
using ShooterGameCommon.Debugging;
using Jalrinor.Cs;
using Jalrinor.Timer;
using Jalrinor.Tasks;
using Jalrinor.Grids;
using Jalrinor.Net.Act;
using Jalrinor.Maths;
using Jalrinor.Plugins.Hosts;
using Jalrinor.Resources;
using Jalrinor.Events;
using Jalrinor.Exts;
using Jalrinor.Signals;
using Jalrinor.Plugins.Unity3d;
using Jalrinor.Net;
using Jalrinor.Net.Unity;
using Jalrinor.Net.Opt;
using Jalrinor.Gen;
using Jalrinor.Convert.C;
using Jalrinor.Json;
using Jalrinor.Json.Conv;
using Jalrinor.Dao;
using Jalrinor.Dbs;
using Jalrinor.Excel;
using Jalrinor.Tutorials;
using Jalrinor.Logging;
using Jalrinor.Tasks;

public abstract class AbsShooterNormalTask : AbsNormalTask
{
	public GameObjectPool goPool;

	public AbsShooterNormalTask()
	{
		goPool = GameObjectPool.Instance;
	}

	public virtual void Submit(Jalrinor.Tasks.ITask task)
	{
		TaskManager.Instance.Submit(task);
	}

	public virtual void ChangeState(string name,params object[] messages)
	{
		// Passes null for the four middle arguments and true for the flag, so only the state name
		// and the extra messages vary between callers.
		ShooterUIManager.Instance.Next(name, null, null, null, null, true, messages);
	}

	public virtual void BackState()
	{
		ShooterUIManager.Instance.Last();
	}
}
