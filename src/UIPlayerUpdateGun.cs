/*
 * Immediate task that sets the icons on the two weapon slots through NGUIRes.SetIcon, using the
 * primary and secondary icon names given at construction.
 */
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

public class UIPlayerUpdateGun : AbsShooterNormalTask
{
	public string primaryIcon;
	public string secondaryIcon;

	public UIPlayerUpdateGun(string primaryIcon,string secondaryIcon)
	{
		this.primaryIcon = primaryIcon;
		this.secondaryIcon = secondaryIcon;
	}
	
	public override void OnProccess()
	{
		// The primary icon goes to the slot whose name ends in _02, and the secondary icon to the
		// one ending in _01.
		NGUIRes.SetIcon("war_01_gun2D_02",primaryIcon);
		NGUIRes.SetIcon("war_01_gun2D_01",secondaryIcon);
	}
}
