/*
 * Coroutine task that shows or hides the loading indicator attached to one enemy's EnemyTag. With
 * show set, it turns on the indicator parts and counts time down each frame, writing the remaining
 * seconds and the elapsed fraction. With show cleared, it turns the parts off and resets the tag's
 * enabledTime. The showing path never hides the parts itself, so a second task with show false is
 * needed afterwards.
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

public class UIEnemyLoadTask :AbsShooterCoroutineTask
{
	EnemyTag enemyTag;
	float time;
	bool show = true;

	public UIEnemyLoadTask(EnemyTag enemyTag,bool show,float time = 0)
	{
		this.enemyTag = enemyTag;
		this.show = show; 
		this.time = time;
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		if(show)
		{
			if(enemyTag.uiPanel != null)
			{
				enemyTag.uiPanel.enabled = true;
			}
			enemyTag.loadBg.enabled = true;
			enemyTag.loadProgress.enabled = true;
			enemyTag.loadTime.enabled = true;
			enemyTag.yOffset = 0.15f;
			float totalTime = time;
			// Counts down with the game's DeltaTime rather than real time. With time 3, after 1.5
			// seconds the label reads 1.5 and the fill is 0.5.
			while(time >= 0)
			{
				time -= SingletonScript<GameManager>.Instance.DeltaTime;
				enemyTag.loadTime.text = time.ToString("0.0");
				enemyTag.loadProgress.fillAmount = (totalTime - time)/totalTime;
				yield return null;
			}
		}
		else
		{
			if(enemyTag.uiPanel != null)
			{
				enemyTag.uiPanel.enabled = false;
			}
			enemyTag.loadBg.enabled = false;
			enemyTag.loadProgress.enabled = false;
			enemyTag.loadTime.enabled = false;
			enemyTag.SetUI(false);
			enemyTag.enabledTime = 0;
		}
	}
}
