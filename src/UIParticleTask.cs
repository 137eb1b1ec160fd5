/*
 * Coroutine task that plays a UI particle effect at another UI anchor's position for a set time.
 * It runs only on high system levels. It clones a named template and parents the clone beside it,
 * then copies the source anchor's container, offset and side so the clone sits where the source
 * does. One frame later it activates the loaded instance, and it destroys the clone after time
 * seconds.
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

public class UIParticleTask : AbsCoroutineTask
{
	UIAnchor sourceAnchor;
	string sourceName;
	string particleName;
	float time;


	public UIParticleTask(UIAnchor sourceAnchor,string particleName,float time)
	{
		this.sourceAnchor = sourceAnchor;
		this.particleName = particleName;
		this.time = time;
	}

	public UIParticleTask(string sourceName,string particleName,float time)
	{
		this.sourceName = sourceName;
		this.particleName = particleName;
		this.time = time;
		// The source anchor is resolved when the task is built, not when it runs.
		this.sourceAnchor = GameObjectPool.Instance.FindComponent<UIAnchor>(sourceName);
	}

	public override System.Collections.IEnumerator OnProccess()
	{
		// On other system levels the task ends at once without creating anything.
		if(SysInfoManager.IsSysLevelHigh)
		{
			GameObject source = GameObjectPool.Instance.Find(particleName);
			GameObject clone = GameObject.Instantiate(source) as GameObject;
			clone.transform.parent = source.transform.parent;
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			UIAnchor anchor = clone.GetComponent<UIAnchor>();
			anchor.container = sourceAnchor.container;
			anchor.relativeOffset = sourceAnchor.relativeOffset;
			anchor.side = sourceAnchor.side;
			yield return null;
			clone.GetComponent<GameObjectLoader>().instance.SetActiveRecursively(true);
			// WaitForSeconds follows scaled game time.
			yield return new WaitForSeconds(time);
			GameObject.Destroy(clone);
		}
	}
}
