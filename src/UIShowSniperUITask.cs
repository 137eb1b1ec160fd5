/*
 * Immediate task that switches between the sniper reticle and the normal crosshair. Showing
 * enables the four reticle widgets and disables the crosshair and crosshair_point sprites; hiding
 * does the reverse. This task never turns both sets on together.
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

public class UIShowSniperUITask :AbsShooterNormalTask
{
	bool show = true;
	public UIShowSniperUITask(bool show)
	{
		this.show = show;
	}

	public override void OnProccess()
	{
		if(show)
		{
			// The four reticle parts are always switched as one group.
			goPool.FindComponent<UIWidget>("reticle_01").enabled = true;
			goPool.FindComponent<UIWidget>("reticle_02").enabled = true;
			goPool.FindComponent<UIWidget>("reticle_03").enabled = true;
			goPool.FindComponent<UIWidget>("reticle_04").enabled = true;
			goPool.FindComponent<UISprite>("crosshair").enabled = false;
			goPool.FindComponent<UISprite>("crosshair_point").enabled = false;
		}
		else
		{
			goPool.FindComponent<UIWidget>("reticle_01").enabled = false;
			goPool.FindComponent<UIWidget>("reticle_02").enabled = false;
			goPool.FindComponent<UIWidget>("reticle_03").enabled = false;
			goPool.FindComponent<UIWidget>("reticle_04").enabled = false;
			// Hiding the reticle turns the crosshair and point back on, even if another task had
			// turned them off before the reticle was shown.
			goPool.FindComponent<UISprite>("crosshair").enabled = true;
			goPool.FindComponent<UISprite>("crosshair_point").enabled = true;
		}
	}
}
