/*
 * Coroutine task that animates a UILabel counting from one integer to another over a number of
 * real-time seconds. It then replaces the count with a fixed final string and calls an optional
 * callback.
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

public class UILabelRandomTask : AbsCoroutineTask
{
	public float time = 2.0f;
	public UILabel uiLabel;
	public int from;
	public int to;
	public string finalStr;
	public string format;
	public Action onFinish;

	public UILabelRandomTask(UILabel uiLabel,int from,int to,string finalStr,string format,float time = 2.0f,Action onFinish = null)
	{
		this.uiLabel = uiLabel;
		this.from=from;
		this.to = to;
		this.finalStr = finalStr;
		this.format = format;
		this.time = time;
		this.onFinish = onFinish;
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		if(uiLabel != null)
		{
			// The first assignment shows from as a plain number. Later frames pass the current
			// count as argument 0 to format.
			uiLabel.text = from.ToString();
			float initTime = Time.realtimeSinceStartup;
			float currentTime = 0;
			while(currentTime < time)
			{
				// The cast truncates toward zero: counting from 0 to 100 over 2 s shows 75 at 1.5
				// s. Time is read after the text is set, so each frame shows the previous frame's
				// progress.
				uiLabel.text = string.Format(format,(int)Mathf.Lerp(from,to,currentTime/time));
				currentTime = Time.realtimeSinceStartup - initTime;
				yield return null;
			}
			uiLabel.text = finalStr;
		}
		// Runs even when uiLabel is null.
		if(onFinish != null)
		onFinish();
	}
}
