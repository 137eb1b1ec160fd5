/*
 * Coroutine task that animates a UISprite's fillAmount from one value to another over a number of
 * real-time seconds while the fx_xp sound plays. It then sets the exact end value, stops the sound
 * and calls an optional callback.
 */
using System;
using System.Linq;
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

public class UISpriteProgressTask : AbsCoroutineTask
{
	public float time = 2.0f;
	public UISprite us;
	public float from;
	public float to;
	public Action onFinish;

	public UISpriteProgressTask(UISprite us,float from,float to,float time = 2.0f,Action onFinish = null)
	{
		this.us = us;
		this.from=from;
		this.to = to;
		this.time = time;
		this.onFinish = onFinish;
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		SingletonScript<ShooterSoundManager>.Instance.PlayEffect("fx_xp", false);
		if(us != null)
		{
			us.fillAmount = from;
			float initTime = Time.realtimeSinceStartup;
			float currentTime = 0;
			while(currentTime < time)
			{
				// For example, filling from 0.2 to 0.8 over 2 s gives 0.5 at 1 s. Time is read
				// after the fill is set, so each frame shows the previous frame's progress.
				us.fillAmount = Mathf.Lerp(from,to,currentTime/time);
				currentTime = Time.realtimeSinceStartup - initTime;
				yield return null;
			}
			us.fillAmount = to;
		}
		// The sound is stopped and the callback run even when us is null.
		SingletonScript<ShooterSoundManager>.Instance.StopEffect("fx_xp");
		if(onFinish != null)
			onFinish();
	}
}
