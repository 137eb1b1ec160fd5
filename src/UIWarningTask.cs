/*
 * Coroutine task that flashes a named warning widget. It enables the widget and its colour tween,
 * waits time seconds of scaled game time, then disables both.
 */
using System;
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

public class UIWarningTask : AbsShooterCoroutineTask
{
	public string uiName;
	public float time = 0;

	public UIWarningTask(string uiName,float time)
	{
		this.uiName = uiName;
		this.time = time;
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		// Exceptions from these lookups are caught and dropped, so a failure here does not stop
		// the wait and the hide step below.
		try
		{
			goPool.FindComponent<UIWidget>(uiName).enabled = true;
			goPool.FindComponent<TweenColor>(uiName).enabled = true;
			goPool.FindComponent<UIWidget>(uiName).enabled = true;
			goPool.FindComponent<TweenColor>(uiName).enabled = true;
		}
		catch(Exception e){}
		yield return new WaitForSeconds(time);
		// The hide step is guarded the same way, so a failed lookup does not throw out of the
		// coroutine.
		try
		{
			goPool.FindComponent<UIWidget>(uiName).enabled = false;
			goPool.FindComponent<TweenColor>(uiName).enabled = false;
		}
		catch(Exception e){}
	}
}
