/*
 * Central registry that decides which spawn point creates the next combatant. Spawn components add
 * and remove themselves through Register and Unregister. Spawn either picks a registered spawn at
 * random or looks one up by spawnName, then hands the actual creation to that spawn. ResetSpawn
 * and IsSpawnDone fan out to every registered spawn, so one call restarts or checks them all.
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

public class CombatantSpawnManager : SingletonScript<CombatantSpawnManager>,ICombatantSpwan
{
	public List<AbsCombatantSpawn> spawns = new List<AbsCombatantSpawn>();

	public void Register(AbsCombatantSpawn spawn)
	{
		if(!spawns.Contains(spawn))
		{
			spawns.Add(spawn);
		}
	}

	public void Unregister(AbsCombatantSpawn spawn)
	{
		if(spawns.Contains(spawn))
		{
			spawns.Remove(spawn);
		}
	}

	public AbsCombatantSpawn FindOne()
	{
		// A float Range with an upper bound just under Count, truncated by the cast, yields an
		// index from 0 to Count-1. With 3 spawns, values in [0, 2.99] map to 0, 1 or 2.
		return spawns[(int)(UnityEngine.Random.Range(0,spawns.Count-0.01f))];
	}

	public AbsCombatantSpawn Find(string spawnName)
	{
		for(int i = 0; i < spawns.Count; i ++ )
		{
			if(spawns[i].spawnName.Equals(spawnName))
			{
				return spawns[i];
			}
		}
		return null;
	}

	public virtual void ResetSpawn()
	{
		for(int i = 0; i < spawns.Count; i ++ )
		{
			spawns[i].ResetSpawn();
		}
	}

	public virtual bool IsSpawnDone()
	{
		// Starts true, so an empty registry counts as done. Any single spawn that is not done
		// makes the result false.
		bool done = true;
		for(int i = 0; i < spawns.Count; i ++ )
		{
			done &= spawns[i].IsSpawnDone();
		}
		return done;
	}

	public virtual GameObject Spawn()
	{
		// The random pick may land on a spawn that is already done. The subclasses shown here then
		// return null.
		return FindOne().Spawn();
	}

	public virtual GameObject Spawn(string path)
	{
		return FindOne().Spawn(path);
	}

	public GameObject Spawn(string spawnName,string path)
	{
		var spw = Find(spawnName);
		if(spw != null)
		{
			return spw.Spawn(path);
		}
		return null;
	}
}
