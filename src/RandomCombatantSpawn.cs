/*
 * Spawn point that creates up to targetCount combatants, each from a prefab path picked at random
 * from prefabPaths, and then reports itself done. It registers with CombatantSpawnManager when
 * Awake runs and clears its counter.
 */
using System;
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

public class RandomCombatantSpawn : AbsCombatantSpawn 
{
	public int targetCount = 5;
	public int currentCount = 0;
	public List<string> prefabPaths = new List<string>();

	public virtual void Awake()
	{
		CombatantSpawnManager.Instance.Register(this);
		ResetSpawn();
	}

	public override void ResetSpawn()
	{
		currentCount = 0;
	}

	public override bool IsSpawnDone()
	{
		return targetCount <= currentCount;
	}

	public override GameObject Spawn()
	{
		if(!IsSpawnDone())
		{
			// Counted before spawning, so with the default targetCount of 5 the sixth call returns
			// null. The same path can be picked more than once.
			currentCount++;
			// The float range just below Count, truncated by the cast, gives an index from 0 to
			// Count-1.
			return Spawn(prefabPaths[(int)(UnityEngine.Random.Range(0,prefabPaths.Count-0.01f))]);
		}
		return null;
	}
}
