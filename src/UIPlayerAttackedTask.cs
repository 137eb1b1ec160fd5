/*
 * Immediate task that shows damage feedback. It restarts the blood fade and sometimes starts a
 * camera blur. When the hit has a source item, it also flashes one of four direction arrows,
 * chosen from where that item appears on screen.
 */
using System;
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

public class UIPlayerAttackedTask : AbsShooterNormalTask
{
	AbsItem item;

	public UIPlayerAttackedTask(AbsItem item)
	{
		this.item = item;
	}

	public override void OnProccess()
	{
		TweenAlpha ta = goPool.FindComponent<TweenAlpha>("blood");
		ta.ResetToBeginning();
		ta.enabled = true;

		// Random.value lies in [0, 1], so the blur starts on roughly one hit in five.
		if(UnityEngine.Random.value > 0.8f)
		{
			goPool.FindComponent<BlurEffectWrapper>("PlayerCamera").Begin();
		}

		if(item != null)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(item.transform.position);
			// Behind the camera the projection is mirrored through the centre, so it is turned back.
			if(point.z < 0)
			{
				point = new Vector3(Screen.width - point.x, Screen.height - point.y, point.z);
			}
			string bloodArrowName = "bloodarrow_01";
			// Horizontal offset is tested first, with a 10-pixel dead zone. On a 1280-wide screen,
			// an item at x 900 is 260 px right of centre and picks bloodarrow_04. Within 10 px of
			// centre on both axes, the default bloodarrow_01 stays.
			if(point.x - Screen.width/2f > 10)
			{
				bloodArrowName = "bloodarrow_04";
			}
			else if(point.x - Screen.width/2f < -10)
			{
				bloodArrowName = "bloodarrow_02";
			}
			else if(point.y - Screen.height/2f < -10)
			{
				bloodArrowName = "bloodarrow_03";
			}
			else if(point.y - Screen.height/2f > 10)
			{
				bloodArrowName = "bloodarrow_01";
			}
			TweenAlpha bloodArrow = goPool.FindComponent<TweenAlpha>(bloodArrowName);
			bloodArrow.ResetToBeginning();
			bloodArrow.duration = 0.5f;
			bloodArrow.enabled = true;
		}

	}
}
