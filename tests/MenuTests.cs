/*
 * Drives the main menu as a player who has done both tutorials, through user commands: clicks,
 * drags, presses, waits and back. Each case then reads widgets, the lines Program.Screen reports,
 * PlayerPrefs or the logged analytics events. The download cases serve content from a local TCP
 * listener or point at a failing file URL, and they poll with Until because the download advances
 * on worker threads. Starting a mission goes on through the loading screen into its battle scene.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Jalrinor.Cs;
using Jalrinor.Net;
using Xunit;

/// <summary>
/// The main menu of a player who has done the tutorials: mission list, download card, ready and
/// weapon screens, badges, drags and the mission start.
/// </summary>
public class MenuTests : GameTest
{
	public MenuTests()
	{
		Veteran();
	}

	/// <summary>
	/// Path from a MissionInfo item to its row's widgets.
	/// </summary>
	const string Row = "missioninfo_01_panelbtn01/";

	[Fact]
	public void MissionRowsShowNumberStarsTypeMarksAndLocks()
	{
		// With two finished tasks, M001's row shows stars 102 and 103 but not 101, while the
		// second row is locked and its number hidden.
		Mission("M001").finishedTaskCount = 2;
		Do("click mainmenu_01_mission01");
		Shows("label missioninfo_01_nub101: 1", "sprite missioninfo_01_lvstyle01 [lvstyle_01]", "sprite missioninfo_01_star102 [missioninfo_01_star102]", "sprite missioninfo_01_star103 [missioninfo_01_star103]", "sprite missioninfo_01_lvstyle01 [lvstyle_04] (gray)", "sprite missioninfo_01_boss01 [missioninfo_01_boss01] (gray)");
		Hides("sprite missioninfo_01_star101 [missioninfo_01_star101]", "sprite level_01_lock [level_01_lock]");
		Assert.True(Get<UISprite>("MissionInfo002/" + Row + "missioninfo_01_lock01").enabled);
		Assert.False(Get<UILabel>("MissionInfo002/" + Row + "missioninfo_01_nub101").enabled);
		Do("click level_01_btnnext");
		// The group's first mission is locked: the group lock shows its star limit instead of a lock
		// on each row, and the first row shows the requirement above the player's level.
		Shows("sprite level_01_lock [level_01_lock]", "label level_01_starnub: 5", "sprite missioninfo_01_night01 [missioninfo_01_night01] (gray)", "label missioninfo_01_nub102: 5", "sprite missioninfo_01_star104 [missioninfo_01_star104]", "sprite missioninfo_01_lvstyle01 [lvstyle_05] (gray)");
		Assert.False(Get<UISprite>("MissionInfo001/" + Row + "missioninfo_01_lock01").enabled);
		Assert.False(Get<UILabel>("MissionInfo002/" + Row + "missioninfo_01_nub102").enabled);
		// The group has three rows: its third reads 7, and the fourth item is switched off.
		Assert.Equal("7", Get<UILabel>("MissionInfo003/" + Row + "missioninfo_01_nub101").text);
		Assert.False(Go("MissionInfo004").active);
	}

	[Fact]
	public void GroupArrowsMoveForwardAndBackWithinTheGroups()
	{
		// The back arrow at the first group stays there. One back click after the two forward ones
		// returns to M005's group, so only the first forward click moved: the arrows stop at the
		// last group, whose first mission is M008.
		Do("click mainmenu_01_mission01", "click level_01_btnlast");
		Shows("label missioninfo_01_nub101: 1");
		Do("click level_01_btnnext");
		Assert.Equal("M005", Get<MissionInfoAdapter>("_UI").GetItem(0).ID);
		Do("click level_01_btnnext", "click level_01_btnnext");
		Assert.Equal("M008", Get<MissionInfoAdapter>("_UI").GetItem(0).ID);
		Do("click level_01_btnlast");
		Assert.Equal("M005", Get<MissionInfoAdapter>("_UI").GetItem(0).ID);
	}

	/// <summary>
	/// The content server sends half of a 2 KB pack, waits until the screen shows it, then the rest.
	/// </summary>
	[Fact]
	public void DownloadCardShowsTheProgressThenTheGroupsMissions()
	{
		// Port 0 lets the system pick a free loopback port, which becomes the download base URL.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		DownloadManager.Instance.baseUrl = "http://localhost:" + ((IPEndPoint)server.LocalEndpoint).Port + "/";
		// Two forward clicks reach the Glacier group, which shows a download card in place of its
		// mission list. Clicking download logs one Download_pack event with the pack number and
		// the install day.
		Do("click mainmenu_01_mission01", "click level_01_btnnext", "click level_01_btnnext");
		Shows("label download_01_title: Glacier", "label download_01_size: 1KB", "sprite download_01_btn01 [download_01_btn01]");
		Assert.False(Go("MissionInfo001").active);
		Do("click download_01_btn01");
		Assert.Equal(new[] { "3 " + GameContext.Instance.st_install_day }, Events("Download_pack"));
		// One Receive takes the request. The reply promises 2048 bytes but sends 1024, so progress
		// stays at half until the second send. The weapon screen shows the same progress and reads
		// 0B/0B once the rest has arrived.
		using(Socket content = server.AcceptSocket())
		{
			content.Receive(new byte[4096]);
			content.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2048\r\n\r\n"));
			content.Send(new byte[1024]);
			Until(() => Program.Screen().Contains("label download_01_progresstxt: 1.0KB/2.0KB"));
			Shows("sprite download_01_progressbar [download_01_progressbar] fill 0.50");
			Hides("sprite download_01_btn01 [download_01_btn01]");
			Do("click ready_01_btn05");
			Shows("label weapon_01_download: 1.0KB/2.0KB", "sprite weapon_01_downloadbar [weapon_01_downloadbar] fill 0.50");
			content.Send(new byte[1024]);
			Until(() => Program.Screen().Contains("label weapon_01_download: 0B/0B"));
		}
		// With the pack in place the group lists its missions behind a 10-star lock, and the 2048
		// bytes are saved as 3/pack3_01.pack in the save folder.
		server.Stop();
		Do("click mainmenu_01_mission01");
		Hides("label download_01_title: Glacier");
		Shows("label level_01_starnub: 10", "sprite missioninfo_01_lvstyle01 [lvstyle_01] (gray)");
		Assert.Equal(2048, new FileInfo(Path.Combine(dataPath, "3", "pack3_01.pack")).Length);
	}

	[Fact]
	public void FailedDownloadToastsAndOffersTheButtonAgain()
	{
		// A file URL into a missing folder makes the download fail. The toast appears on a later
		// frame, and the button returns without a progress bar.
		DownloadManager.Instance.baseUrl = "file:///nonexistent/";
		Do("click mainmenu_01_mission01", "click level_01_btnnext", "click level_01_btnnext", "click download_01_btn01");
		Until(() => Go("toast_01").active);
		Shows("label toast_01_txt: Network connect failed!", "sprite download_01_btn01 [download_01_btn01]");
		Hides("sprite download_01_progressbar [download_01_progressbar]");
	}

	[Fact]
	public void LowEndDevicesGetNoDownloadCard()
	{
		// Low-end devices get no download card and see the group's mission list directly.
		SysInfoManager.IsSysLevelHigh = false;
		Do("click mainmenu_01_mission01", "click level_01_btnnext", "click level_01_btnnext");
		Assert.False(Go("download_01panel").active);
		Assert.True(Go("MissionInfo001").active);
	}

	[Fact]
	public void PickingAMissionShowsItOnTheReadyScreenAndLockedOnesIgnoreTheClick()
	{
		// Clicking the locked second row leaves the ready screen closed. The first row opens it
		// with M001's details and closes the mission list. M001 is recorded as the current mission
		// and, as the same object, in the ShooterPlaying scene parameter.
		Do("click mainmenu_01_mission01", "click MissionInfo002/" + Row + "missioninfo_01_btn201");
		Assert.False(Go("ready_01panel").active);
		Do("click MissionInfo001/" + Row + "missioninfo_01_btn201");
		Shows("label ready_01_name: Outpost", "label ready_01_info: Clear the enemy outpost at the edge of the desert.", "label ready_01_power01: 40", "label ready_01_power02: 20");
		Assert.False(Go("level_01panel").active);
		Assert.Equal("M001", GameContext.Instance.tmp_current_mission);
		Assert.Same(Mission("M001"), ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying").missionInfo);
	}

	[Fact]
	public void GalleryItemsShrinkWithDistanceFromTheCentre()
	{
		// The screen is 960 pixels wide, so a 96 pixel drag leaves the first item at relative x
		// 0.1.
		Do("click mainmenu_01_mission01", "drag level_01_gallery 96 0");
		MissionInfoGalleryItem first = Get<MissionInfoGalleryItem>("MissionInfo001");
		Assert.Equal(0.1f, first.RelativePosition.x, 3);
		Assert.Equal(0.27f, Get<UIStretch>("MissionInfo001").relativeSize.x, 3);
		Assert.Equal(0.36f, Get<UIStretch>("MissionInfo002").relativeSize.y, 3);
	}

	[Fact]
	public void MoreGamesBadgeFollowsItsSetting()
	{
		// No frame is run between each change and its check.
		Shows("sprite mainmenu_01_moregames [mainmenu_01_moregames]");
		GameContext.Instance.setting_moregames = false;
		Hides("sprite mainmenu_01_moregames [mainmenu_01_moregames]");
	}

	[Fact]
	public void NewQuestBadgeFollowsItsFlag()
	{
		Hides("sprite mainmenu_01_quest [mainmenu_01_quest]");
		GameContext.Instance.newquest = true;
		Shows("sprite mainmenu_01_quest [mainmenu_01_quest]");
	}

	[Fact]
	public void DragTurnsTheModelWhoseAutoTurnPausesWhilePressed()
	{
		// Left alone, the model turns 20 times half of each frame step, against y. A press stops
		// that. A 10 by 4 pixel drag then turns it 5 degrees in y and 2 in x, half a degree per
		// pixel against the drag, and a second of waiting adds nothing. After release the auto
		// turn carries y further down.
		Transform model = Go("mainmenu_01_model").transform;
		Vector3 euler = model.localEulerAngles;
		Engine.Frame();
		Assert.Equal(euler.y - 20 * Engine.step * 0.5f, model.localEulerAngles.y, 3);
		Do("press mainmenu_01_drag3d");
		euler = model.localEulerAngles;
		Do("drag mainmenu_01_drag3d 10 4", "wait 1");
		float y = euler.y - 5;
		Assert.Equal(y, model.localEulerAngles.y, 3);
		Assert.Equal(euler.x - 2, model.localEulerAngles.x, 3);
		Do("release mainmenu_01_drag3d");
		Assert.True(model.localEulerAngles.y < y);
	}

	[Fact]
	public void DragTurnsTheWeaponShown()
	{
		// A 20 by 10 pixel drag turns the first weapon model -10 and -5 degrees, also half a
		// degree per pixel, and the second model stays hidden.
		Do("click ready_01_btn05", "drag weapon_01_drag 20 10");
		Vector3 euler = Go("weapon_01_model01").transform.localEulerAngles;
		Assert.Equal(-10, euler.y, 3);
		Assert.Equal(-5, euler.x, 3);
		Hides("sprite weapon_01_model02 [weapon_01_model02]");
	}

	[Fact]
	public void WeaponScreenListsTheMissionsThatDropTheChosenPartsFragment()
	{
		// With every mission unlocked, the first part lists Convoy and Harbor, and the third entry
		// is off. Button 33 switches to a part whose list shows Commander. Back from Harbor's
		// ready screen returns to the weapon screen with the part button 31 chose.
		ShooterData.Instance.GetMissionInfos().ForEach(m => m.is_locked = false);
		Do("click ready_01_btn05");
		Shows("label missiondialog_text4: Convoy", "label missiondialog_text4: Harbor");
		Assert.False(Get<UILabel>("partfrag_01/missiondialog_text3").enabled);
		Assert.False(Go("partfrag_03").active);
		Do("click weapon_01_btn33");
		Shows("label missiondialog_text4: Commander");
		Hides("label missiondialog_text4: Convoy", "label missiondialog_text4: Harbor");
		Do("click weapon_01_btn31", "click partfrag_02/missiondialog_btn01");
		Shows("label ready_01_name: Harbor");
		Assert.False(Go("weapon_01panel").active);
		Do("back");
		Shows("sprite weapon_01_model01 [weapon_01_model01]", "label missiondialog_text4: Convoy");
		Hides("sprite weapon_01_model02 [weapon_01_model02]");
	}

	[Fact]
	public void BackFromAReadyScreenOpenedThroughAnotherReadyScreensWeaponScreenGoesToTheMissionList()
	{
		ShooterData.Instance.GetMissionInfos().ForEach(m => m.is_locked = false);
		Do("click mainmenu_01_mission01", "click MissionInfo001/" + Row + "missioninfo_01_btn201", "click ready_01_btn05", "click partfrag_02/missiondialog_btn01");
		Shows("label ready_01_name: Harbor");
		Do("back");
		Assert.True(Go("level_01panel").active);
		Assert.False(Go("ready_01panel").active);
	}

	[Fact]
	public void BackGoesToTheStateTheScreenWasEnteredFromUnlessBackIsOff()
	{
		// Back leaves the ready screen for the mission list, and a second back keeps the list
		// showing. With canBack off, back leaves the ready screen open.
		Do("click mainmenu_01_mission01", "click MissionInfo001/" + Row + "missioninfo_01_btn201", "back");
		Assert.True(Go("level_01panel").active);
		Assert.False(Go("ready_01panel").active);
		Do("back");
		Assert.True(Go("level_01panel").active);
		Do("click MissionInfo001/" + Row + "missioninfo_01_btn201");
		ShooterUIManager.Instance.canBack = false;
		Do("back");
		Assert.True(Go("ready_01panel").active);
	}

	[Fact]
	public void StartingAMissionSpendsEnergyLoadsItsSceneAndStartsTheBattle()
	{
		// The install day counts days since the Unix epoch; set three days back before Restart, it
		// is the day the start events carry. Restart sets lastTime to 0, and starts within half a
		// second are ignored, so each start case first waits 1 second.
		int installDay = (DateTime.Today - DateTime.UnixEpoch).Days - 3;
		GameContext.Instance.st_install_day = installDay;
		Restart();
		Do("wait 1", "click mainmenu_01_mission01", "click MissionInfo001/" + Row + "missioninfo_01_btn201", "click ready_01_btn10");
		Shows("label ready_01_skillname: Free Start");
		// Skill button 10 steps through the skills: one click gives Free Start, two more give
		// Double Gold.
		Do("click ready_01_btn10", "click ready_01_btn10");
		Shows("label ready_01_skillname: Double Gold");
		// Starting shows the -5 energy balloon and turns clicks and back off. The mission dialog
		// and loading text appear within 0.6 seconds, and the scene loads 1.1 seconds later. That
		// leaves 25 energy, one first-play event and one replay event.
		Do("click ready_01_start01");
		Shows("sprite ballon_01_icon [power_02]", "label ballon_01_txt: -5");
		Assert.False(Get<MainUIHandler>("_UI").canClick || ShooterUIManager.Instance.canBack);
		Do("wait 0.6");
		Shows("label missiondialog_01_name: Outpost", "label loading_01_txt: Loading...");
		Do("wait 1.1");
		Assert.Equal("ShooterMission01", Application.loadedLevelName);
		Assert.Equal(25, PlayerPrefs.GetInt("energy", 0));
		Assert.Equal(new[] { "M001 " + installDay }, Events("Level_Play_First"));
		Assert.Equal(new[] { "M001 " + installDay }, Events("Level_Replay"));
		Shows("label missiondialog_01_name: Outpost");
		// Clicking the mission dialog removes the loading screen and raises GameStart.
		Do("click MissionDialog");
		Assert.False(Go("loading_01panel").active);
		Assert.Equal(GameEvent.GameEventType.GameStart, GameManager.Instance.currentEvent);
	}

	[Fact]
	public void EnergyShortageToastsAndGivesTheMenuBack()
	{
		// 4 energy is short of the 5 a start costs, so a toast shows with no black cover, and
		// clicks and back stay on. Two seconds later the menu is still loaded and the energy
		// untouched.
		PlayerPrefs.SetInt("energy", 4);
		Do("wait 1", "click mainmenu_01_mission01", "click MissionInfo001/" + Row + "missioninfo_01_btn201", "click ready_01_start01");
		Shows("label toast_01_txt: ENERGY SHORTAGE");
		Hides("sprite black [black]");
		Assert.True(Get<MainUIHandler>("_UI").canClick && ShooterUIManager.Instance.canBack);
		Do("wait 2");
		Assert.Equal("ShooterMainMenu", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt("energy", 0));
	}

	[Fact]
	public void FreeStartSpendsNoEnergyOnceAndRepeatedStartsWithinHalfASecondAreIgnored()
	{
		// Of two starts submitted at once, the first uses the free start, and the second is
		// ignored as within half a second. Energy reads 30, the default passed in, whether or not
		// any was stored. After 0.6 seconds a start costs 5 again.
		GameContext.Instance.tmp_energy_free = true;
		Do("wait 1", "click mainmenu_01_mission01", "click MissionInfo001/" + Row + "missioninfo_01_btn201");
		MissionInfo outpost = Mission("M001");
		Submit(new UIStartMission(outpost));
		Submit(new UIStartMission(outpost));
		Assert.False(GameContext.Instance.tmp_energy_free);
		Assert.Equal(30, PlayerPrefs.GetInt("energy", 30));
		Do("wait 0.6");
		Submit(new UIStartMission(outpost));
		Assert.Equal(25, PlayerPrefs.GetInt("energy", 30));
	}
}
