/*
 * Coroutine task that starts a mission from the menu. It ignores any start within 0.5 s of the
 * last accepted one, darkens the screen, and charges the mission's energy cost unless a one-time
 * free flag is set. On success it shows the cost, fades in the loading panel, resets the mission
 * dialog, loads the mission scene asynchronously through the loading scene, and logs first-play
 * and replay events. On failure it shows a toast, removes the darkening and lets the player go
 * back and click again.
 */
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
using Jalrinor.Scenes;

public class UIStartMission : AbsShooterCoroutineTask
{
	MissionInfo missionInfo;
	/// <summary>
	/// Static, so the 0.5 s guard applies across every instance of this task.
	/// </summary>
	static float lastTime = 0;

	public UIStartMission(MissionInfo missionInfo)
	{
		this.missionInfo = missionInfo;
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		if(!((Time.realtimeSinceStartup - lastTime ) > 0.5f))
		{
			yield break;
		}
		lastTime = Time.realtimeSinceStartup; 
		UISprite black = GameObjectPool.Instance.FindComponent<UISprite>("black");
		black.alpha = 0.01f;
		black.gameObject.SetActiveRecursively(true);
		black.enabled = true;

		// When tmp_energy_free is set, CostEnergy is never called, so no energy is charged. The
		// flag is then cleared, so it covers one start only.
		if((Singleton<GameContext>.Instance.tmp_energy_free ) ||  SingletonScript<EnergyManager>.Instance.CostEnergy(missionInfo.energy_cost))
		{
			Singleton<GameContext>.Instance.tmp_energy_free = false;
			SingletonScript<UIBallon>.Instance.Show(GameObjectPool.Instance.FindComponent<UIAnchor>("ready_01_start01"),"UI/All0.power_02","-"+missionInfo.energy_cost,new Vector2(0,0.1f),new Vector2(0,0),0.75f);
			black.alpha = 0.01f;
			black.gameObject.SetActiveRecursively(true);
			black.enabled = true;
			yield return new WaitForSeconds(.5f);
			GameObjectPool.Instance.Find("loading_01panel").SetActiveRecursively(true);
			TweenAlpha ta = GameObjectPool.Instance.FindComponent<TweenAlpha>("loading_01panel");
			ta.from = 0.0f;
			ta.to = 1.0f;
			ta.duration = 1.0f;
			ta.ResetToBeginning();
			ta.enabled = true;
			GameObjectPool.Instance.FindComponent<ShooterSceneLoadingMission>("MissionDialog").Reset();
			yield return new WaitForSeconds(1.0f);
			SceneManager.Instance.LoadLevelAsync("ShooterLoadingMission",missionInfo.mission_scene,SingletonScript<Handler>.Instance,new LoadListener());
			// Keyed by mission ID plus _play_first, so the first-play event fires once per mission
			// while the stored preference holds. The replay event below fires on every start, the
			// first one included.
			if(!Singleton<GameContext>.Instance.GetKvPref<bool>(missionInfo.ID+"_play_first"))
			{
				Singleton<FlurryLogger>.Instance.Level_Play_First(missionInfo.ID,Singleton<GameContext>.Instance.st_install_day);
				Singleton<GameContext>.Instance.SetKvPref<bool>(missionInfo.ID+"_play_first",true);
			}
			Singleton<FlurryLogger>.Instance.Level_Replay(missionInfo.ID,Singleton<GameContext>.Instance.st_install_day);
		}
		else
		{
			SingletonScript<UIToaster>.Instance.Toast("ENERGY SHORTAGE");
			black.alpha = 1.0f;
			black.gameObject.SetActiveRecursively(false);
			black.enabled = false;
			SingletonScript<ShooterUIManager>.Instance.canBack = true;
			GameObjectPool.Instance.FindComponent<MainUIHandler>("_UI").canClick = true;
			yield return null;
		}
	}

	public class LoadListener : ISceneListener
	{
		public void OnStartLoading()
		{
			
		}
		
		public void OnProgressLoading(float progress)
		{
			
		}
		/// <summary>
		/// Only the end of loading does anything: it enables the mission dialog's loading component
		/// if both the object and the component are found.
		/// </summary>
		public void OnStopLoading()
		{
			if(GameObjectPool.Instance.Find("MissionDialog") != null)
			{
				ShooterSceneLoadingMission sslm = GameObjectPool.Instance.FindComponent<ShooterSceneLoadingMission>("MissionDialog");
				if(sslm != null)
				{
					sslm.enabled = true;
				}
			}
		}
	}
}
