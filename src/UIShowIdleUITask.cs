/*
 * Immediate task that shows or hides the idle crosshair point, the crosshair_point_normal widget,
 * according to the flag given at construction.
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

public class UIShowIdleUITask :AbsShooterNormalTask
{
	bool show = true;
	public UIShowIdleUITask(bool show)
	{
		this.show = show;
	}

	public override void OnProccess()
	{
		// UIPlayerReloadTask also turns the crosshair_point_normal sprite off and on, so whichever
		// of the two tasks runs last decides what is shown.
		if(show)
		{
			goPool.FindComponent<UIWidget>("crosshair_point_normal").enabled = true;	
		}
		else
		{
			goPool.FindComponent<UIWidget>("crosshair_point_normal").enabled = false;
		}
	}
}
