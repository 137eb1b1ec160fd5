/*
 * Immediate task that steps the MissionGroupAdapter on the _UI object forward or back by one. The
 * flag given at construction chooses the direction: true calls Next, false calls Last.
 */
using System.Linq;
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

public class UIMissionGroupNext : AbsShooterNormalTask
{
	bool next = true;

	public UIMissionGroupNext(bool next)
	{
		this.next = next;
	}
	
	public override void OnProccess()
	{
		if(next)
		{
			// The adapter is looked up on each run rather than cached, so the call acts on
			// whatever the pool holds under _UI at that moment.
			goPool.FindComponent<MissionGroupAdapter>("_UI").Next();	
		}
		else
		{
			goPool.FindComponent<MissionGroupAdapter>("_UI").Last();	
		}
	}
}
