/*
 * Spawn point that walks through prefabPaths in list order, using one path per Spawn call, until
 * the list is used up. It registers itself with CombatantSpawnManager when Awake runs and starts
 * again from the first path.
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
public class OrderCombatantSpawn : AbsCombatantSpawn 
{
	public List<string> prefabPaths = new List<string>();
	public int currentIndex = 0;

	public virtual void Awake()
	{
		CombatantSpawnManager.Instance.Register(this);
		ResetSpawn();
	}

	public override void ResetSpawn()
	{
		currentIndex = 0;
	}

	public override bool IsSpawnDone()
	{
		// Done once the index reaches the list length. An empty list is done from the start.
		return prefabPaths.Count <= currentIndex;
	}

	public override GameObject Spawn()
	{
		if(!IsSpawnDone())
		{
			// The index advances before the base Spawn(path) call. With three paths, successive
			// calls return objects for paths 0, 1 and 2, and then null.
			return Spawn(prefabPaths[currentIndex++]);
		}
		return null;
	}
}
