/*
 * Immediate task that sets the enabled flag of the UIWidget on one named pool object to the value
 * given at construction. It does the same job as the fixed-name show and hide tasks, but for any
 * widget.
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

public class UIShowUIWidgetTask : AbsShooterNormalTask
{
	string name;
	bool show = true;

	public UIShowUIWidgetTask(string name,bool show)
	{
		this.name = name;
		this.show = show;
	}

	public override void OnProccess()
	{
		// The widget is looked up by name when the task runs, not when it is built.
		goPool.FindComponent<UIWidget>(name).enabled = show;
	}
}
