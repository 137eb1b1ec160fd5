/*
 * Immediate task that replays the stretch tween on the crosshair object from its start, giving a
 * one-shot scale pulse.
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

public class UICrossHairScaleTask : AbsShooterNormalTask
{
	public UICrossHairScaleTask()
	{

	}

	public override void OnProccess()
	{
		TweenStretchRelative tsr = goPool.FindComponent<TweenStretchRelative>("crosshair");
		// Resetting first means each run restarts the tween even if the last one has not finished;
		// enabling it then starts playback.
		tsr.ResetToBeginning();
		tsr.enabled = true;
	}
}
