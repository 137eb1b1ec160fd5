/*
 * Immediate task that replays the hit feedback on the crosshair_hitted object by restarting both
 * its stretch tween and its alpha tween.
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

public class UICrossHairHittedTask : AbsShooterNormalTask
{
	public UICrossHairHittedTask()
	{

	}

	public override void OnProccess()
	{
		TweenStretchRelative tsr = goPool.FindComponent<TweenStretchRelative>("crosshair_hitted");
		// Rewinding before enabling lets a hit that arrives while the previous effect is still
		// playing start it over from the beginning.
		tsr.ResetToBeginning();
		tsr.enabled = true;
		TweenAlpha ta = goPool.FindComponent<TweenAlpha>("crosshair_hitted");
		// The fade gets the same restart, on the same object.
		ta.ResetToBeginning();
		ta.enabled = true;
	}
}
