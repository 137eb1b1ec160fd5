/*
 * Coroutine task that shows or hides the reload indicator. Showing plays a reload sound chosen by
 * the current weapon's type, turns on the ring, background and time label, and hides the normal
 * crosshair point. It then counts down each frame while filling the ring. Hiding turns those parts
 * off and the crosshair point back on; the countdown never hides anything itself.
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

public class UIPlayerReloadTask :AbsShooterCoroutineTask
{
	float time;
	bool show = true;

	public UIPlayerReloadTask(bool show,float time = 0)
	{
		this.show = show; 
		// An extra 0.1 s is added to every duration, so a 2 s reload counts down from 2.1.
		this.time = time + 0.1f;
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		if(show)
		{
			switch(SingletonScript<GameManager>.Instance.inputController.weapon.weaponInfo.type)
			{
				// Weapon type 2 gets fx_reload2; every other type gets fx_reload1.
				case 2:
					SingletonScript<ShooterSoundManager>.Instance.PlayEffect("fx_reload2", false);break;
				default:
					SingletonScript<ShooterSoundManager>.Instance.PlayEffect("fx_reload1", false);break;
			}
			var ring = GameObjectPool.Instance.FindComponent<UISprite>("war_01_ring_02");
			ring.enabled = true;
			GameObjectPool.Instance.FindComponent<UISprite>("war_01_bg04").enabled = true;
			GameObjectPool.Instance.FindComponent<UISprite>("crosshair_point_normal").enabled = false;
			var timeLabel = GameObjectPool.Instance.FindComponent<UILabel>("war_01_time02");
			timeLabel.enabled = true;
			float totalTime = time;
			// Stops once the remaining time is under 0.003. Clamping at 0 keeps the label from
			// going negative, and the fill rises from 0 toward 1 as (total - remaining) / total.
			while(time >= 0.003f)
			{
				time -= SingletonScript<GameManager>.Instance.DeltaTime;
				time = Math.Max(time,0);
				timeLabel.text = time.ToString("0.0");
				ring.fillAmount = (totalTime - time)/totalTime;
				yield return null;
			}
		}
		else
		{
			GameObjectPool.Instance.FindComponent<TweenProgress>("war_01_ring_02").enabled = false;
			GameObjectPool.Instance.FindComponent<UISprite>("war_01_ring_02").enabled = false;
			GameObjectPool.Instance.FindComponent<UISprite>("war_01_bg04").enabled = false;
			GameObjectPool.Instance.FindComponent<UISprite>("crosshair_point_normal").enabled = true;
			GameObjectPool.Instance.FindComponent<UILabel>("war_01_time02").enabled = false;
			yield return null;
		}
	}
}
