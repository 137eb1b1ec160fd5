/*
 * Coroutine task that ends a tutorial a set time after the game starts. It checks GameManager's
 * currentEvent once per frame until it is GameStart, waits time seconds, then calls EndTutorial on
 * the stored tutorial.
 */
using System.Security.Permissions;
using System.Linq.Expressions;
using System.Collections.Generic;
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

public class WaitStartTask : AbsCoroutineTask
{
	public AbsTutorial tutorial;
	public float time;

	public WaitStartTask(AbsTutorial tutorial,float time)
	{
		this.tutorial = tutorial;
		this.time = time;
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		// If the event is already GameStart, the polling is skipped and only the timed wait
		// remains.
		while(SingletonScript<GameManager>.Instance.currentEvent != GameEvent.GameEventType.GameStart)
		{
			yield return null;
		}
		// WaitForSeconds uses scaled game time.
		yield return new WaitForSeconds(time);
		tutorial.EndTutorial();
	}
}
