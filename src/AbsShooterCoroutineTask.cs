/*
 * Base class for coroutine-style tasks in the shooter UI layer. Its constructor stores the
 * GameObjectPool singleton in goPool, so every subclass can look up scene objects by name through
 * that field instead of reaching the singleton itself.
 */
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

public abstract class AbsShooterCoroutineTask : AbsCoroutineTask
{
	public GameObjectPool goPool;

	public AbsShooterCoroutineTask()
	{
		// Read once for each task instance, when the task is constructed.
		goPool = GameObjectPool.Instance;
	}
}
