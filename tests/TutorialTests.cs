/*
 * Runs the main-menu tutorials from a fresh install and after restarts. At each step it checks the
 * guide text, arrow and mask, along with the Tutorial_start and Tutorial_Complete events they
 * record. Progress is held in the GameContext flags tutorials_all, tutorials_mission and
 * tutorials_upgrade. The mission tutorial runs first, and once it is marked done a restart starts
 * the upgrade tutorial instead. Guide steps appear after a delay, so tests wait before clicking
 * the guided buttons.
 */
using System.Linq;
using Jalrinor.Tutorials;
using Xunit;

/// <summary>
/// The first-run tutorials, run as a new and then a returning player meets them.
/// </summary>
public class TutorialTests : GameTest
{
	[Fact]
	public void FirstRunGuidesFromTheMissionButtonToTheMissionStart()
	{
		// The mask is up at once, while the first hint and its arrow appear only after a
		// one-second delay.
		Shows("sprite guide_black [guide_black]");
		Do("wait 1");
		Shows("label guide_text: Click mission button\\nto select a mission", "sprite guide_arrow [guide_arrow]");
		Do("click mainmenu_01_mission01");
		Assert.True(Go("level_01panel").active);
		Do("wait 1");
		Shows("label guide_text: Select a mission!");
		Assert.Equal(UIAnchor.Side.BottomRight, Get<UIAnchor>("guide_arrow").side);
		Do("click missioninfo_01_btn201");
		Shows("label ready_01_name: Outpost");
		// The guided random button gives the Free Start skill, so starting costs no energy and the
		// stored energy is still 30 after the mission scene loads.
		Do("wait 1.5", "click ready_01_btn10_guide");
		Shows("label ready_01_skillname: Free Start");
		Assert.True(GameContext.Instance.tmp_energy_free);
		Shows("label guide_text: Ready for the battle, Soldier!");
		Do("click ready_01_start01_guide");
		Assert.True(GameContext.Instance.tutorials_mission);
		Assert.Equal(1, GameContext.Instance.st_finish_totourial);
		// Each completed step is recorded in the order it was taken.
		Assert.Equal(new[] { "MissionButton", "LevelButton", "RandomButton", "StartButton" }, Events("Tutorial_Complete"));
		Assert.Null(Get<MainMenuTutorialManager>("_UI").currentTutorial);
		Do("wait 2");
		Assert.Equal("ShooterMission01", UnityEngine.Application.loadedLevelName);
		Assert.Equal(30, UnityEngine.PlayerPrefs.GetInt("energy", 30));
	}

	[Fact]
	public void SecondRunWithAnOwnedWeaponGuidesThroughTheUpgrade()
	{
		// With the mission tutorial done, the restart begins the upgrade tutorial.
		GameContext.Instance.tutorials_mission = true;
		Restart();
		Assert.Equal(new[] { "UpgradeButton" }, Events("Tutorial_start"));
		Do("wait 1", "click mainmenu_01_btn05_guide");
		Assert.True(Go("weapon_01panel").active);
		Do("wait 0.1");
		Shows("label guide_text: Each weapon has 4 parts to upgrade");
		Do("click weapon_01_btn31");
		Shows("label guide_text: Upgrade each part to increase\\nyour weapon damage");
		Do("click weapon_01_btn10");
		Assert.True(GameContext.Instance.tutorials_upgrade);
		Hides("sprite guide_black [guide_black]", "sprite guide_arrow [guide_arrow]");
		Assert.Equal(new[] { "UpgradeButton", "UpgradeAttack", "LevelupButton" }, Events("Tutorial_Complete"));
		// Once the upgrade tutorial is done, no tutorial starts on the next run.
		Restart();
		Assert.Empty(Events("Tutorial_start"));
	}

	[Fact]
	public void LeavingTheReadyScreenDuringTheTutorialKeepsItsStepsWhole()
	{
		// Backing out of the ready screen mid-tutorial and reopening the mission records only the
		// first two steps.
		Do("wait 1", "click mainmenu_01_mission01", "wait 1", "click missioninfo_01_btn201", "back", "click MissionInfo001/missioninfo_01_panelbtn01/missioninfo_01_btn201", "wait 1.5");
		Assert.Equal(new[] { "MissionButton", "LevelButton" }, Events("Tutorial_Complete"));
		Do("click ready_01_btn10_guide", "back");
		// Returning to the main menu and repeating the path reaches the ready-for-battle step
		// again, so leaving left no step half done.
		UnityEngine.Engine.LoadLevel(Scenes.MainMenu);
		Do("wait 1", "click mainmenu_01_mission01", "wait 1", "click missioninfo_01_btn201", "wait 1.5", "click ready_01_btn10_guide");
		Shows("label guide_text: Ready for the battle, Soldier!");
	}

	[Fact]
	public void NoTutorialStartsWhileTutorialsAreOff()
	{
		GameContext.Instance.tutorials_all = false;
		Restart();
		Do("wait 1");
		Assert.Empty(Events("Tutorial_start"));
		Hides("sprite guide_black [guide_black]");
	}

	[Fact]
	public void UpgradeTutorialWaitsForAnOwnedWeapon()
	{
		GameContext.Instance.tutorials_mission = true;
		// Without an owned weapon, StartUpgrade must not start the upgrade tutorial.
		ShooterData.Instance.Weapon1().isOwned = false;
		FlurryAgent.events.Clear();
		Get<MainMenuTutorialManager>("_UI").StartUpgrade();
		Assert.Empty(Events("Tutorial_start"));
	}

	[Fact]
	public void StepsOfAFinishedTutorialAreSkippedAndClicksDuringTheDelayReachTheMenu()
	{
		// A click before the first hint appears still opens the mission panel and completes no
		// step.
		Do("click mainmenu_01_mission01");
		Assert.True(Go("level_01panel").active);
		Assert.Empty(Events("Tutorial_Complete"));
		Do("wait 1");
		Do("click mainmenu_01_mission01", "wait 1", "click missioninfo_01_btn201");
		// Marking the mission tutorial done mid-run makes the pending random-button step skip,
		// leaving no current tutorial.
		GameContext.Instance.tutorials_mission = true;
		Do("wait 0.6");
		Assert.DoesNotContain("RandomButton", Events("Tutorial_start"));
		Assert.Null(Get<MainMenuTutorialManager>("_UI").currentTutorial);
	}
}
