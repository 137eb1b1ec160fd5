/*
 * Coroutine task that moves the current camera action's field of view to a target over a given
 * number of seconds. It first stores the target as the idle FOV and the duration as the action's
 * enterTime. It then lerps cameraFov each frame from the value it had when the task started.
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

public class UIFovTask : AbsCoroutineTask
{
	public float fov;
	public float time = 0;

	public UIFovTask(float fov,float time)
	{
		this.fov = fov;
		this.time = time;
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		ShooterGameTricker.Instance.idleFov = fov;
		CameraAction.Instance.currentAction.enterTime = time;
		var initFov = CameraAction.Instance.currentAction.cameraFov;
		float currentTime = 0;
		// Timing uses realtimeSinceStartup, so the change runs at the same pace whatever the
		// game's time scale is.
		float lastTime = Time.realtimeSinceStartup;
		float deltaTime = Time.realtimeSinceStartup - lastTime;
		while(currentTime <= time)
		{
			deltaTime = Time.realtimeSinceStartup - lastTime;
			lastTime = Time.realtimeSinceStartup;
			// For example, moving from 60 to 40 over 0.5 s gives an FOV of 50 after 0.25 s.
			currentTime += deltaTime;
			// currentTime / time can go past 1 on the last frame; Lerp clamps it, so the final
			// value is exactly fov. A time of 0 sets fov at once.
			CameraAction.Instance.currentAction.cameraFov =  Mathf.Lerp(initFov,fov,time > 0 ? currentTime/time : 1);
			yield return null;
		}
	}
}
