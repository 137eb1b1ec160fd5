/*
 * Coroutine task that keeps a named UI anchor placed over a world object. Each frame it projects
 * the object through the PlayerCamera and writes the result into the anchor's relativeOffset. It
 * stops when the anchor is disabled or destroyed, or when the object is destroyed or inactive, and
 * then hides the anchor's sprite and alpha tween.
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

public class UIFollowTask : AbsCoroutineTask
{
	string uiName;
	GameObject go;
	float yOffset = 0.07f;

	public UIFollowTask(string uiName,GameObject go,float yOffset)
	{
		this.uiName = uiName;
		this.go = go;
		this.yOffset = yOffset;
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		Camera camera = GameObjectPool.Instance.FindComponent<Camera>("PlayerCamera");
		UIAnchor anchor = GameObjectPool.Instance.FindComponent<UIAnchor>(uiName);
		// Enabling the anchor here is what keeps the loop running, so disabling it from elsewhere
		// stops the follow.
		anchor.enabled = true;
		anchor.GetComponent<UISprite>().enabled = true;
		anchor.GetComponent<TweenAlpha>().enabled = true;
		Transform trans = go.transform;
		while(anchor != null && anchor.enabled && go != null && go.active)
		{
			Vector2 screenPoint = camera.WorldToScreenPoint(trans.position);
			Vector2 relativeOffset = new Vector2(0,0);
			// Pixels become screen fractions. On a 1280x720 screen, a point at (640, 360) gives
			// (0.5, 0.5), and a yOffset of 0.07 lifts it to (0.5, 0.57).
			relativeOffset.x = screenPoint.x / Screen.width;
			relativeOffset.y = screenPoint.y / Screen.height;
			relativeOffset.y += yOffset;
			anchor.relativeOffset = relativeOffset;
			yield return null;
		}
		if(anchor != null)
		{
			anchor.GetComponent<UISprite>().enabled = false;
			anchor.GetComponent<TweenAlpha>().enabled = false;
		}
	}
}
