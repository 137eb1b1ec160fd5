/*
 * Drives the battle result states through ShooterUIManager.Next and checks the panels, labels and
 * saved progress each one leaves. The constructor sets up a veteran player in a battle on M001 and
 * stores its scene parameters in battle. Each test edits battle before calling Next, because the
 * result screen reads tasks, drops, opponent and rewards from it. Most tests wait with Do("wait
 * ...") or Until before asserting, since star counts, experience bars and panel slides finish over
 * later frames. Restart follows some results to check that the changes survive a reload of saved
 * state.
 */
using System;
using com.veltevia.gameserver.data;
using Jalrinor.UI;
using UnityEngine;
using Xunit;
using Reward = com.veltevia.gameserver.shooter.ShooterResponse.Types.Reward;

/// <summary>
/// The result screens the battle code moves to, and the saved state they change.
/// </summary>
public class ResultTests : GameTest
{
	/// <summary>
	/// Scene parameters of the current battle; tests change its mission, tasks and players before
	/// entering a result state.
	/// </summary>
	PlayingSceneParam battle;

	public ResultTests()
	{
		Veteran();
		battle = Battle("M001");
	}

	/// <summary>
	/// Sets the mission's task flags in order, one per argument; passing more flags than the
	/// mission has tasks throws from the indexer.
	/// </summary>
	void Finish(params bool[] tasks)
	{
		for(int i = 0; i < tasks.Length; i++)
		{
			battle.missionInfo.taskInfos[i].isFinished = tasks[i];
		}
	}

	[Fact]
	public void WinShowsTasksDropsAndXpUnlocksAndSavesTheNextMission()
	{
		// Two of three tasks are done, so the win screen shows the first and third stars and hides
		// the second, and the star count checked below is 2.
		Finish(true, false, true);
		battle.missionInfo.item1droped = true;
		// Puts M002's star requirement out of reach, so the unlock asserted below can't come from
		// the star total.
		Mission("M002").star_limit = 99;
		ShooterUIManager.Instance.Next("STATE_WIN");
		Engine.Frame();
		// The +60 gain at level 1 fills 60 of a 100 bar once it settles, which gives the 0.60 fill
		// checked after the wait.
		Shows("label win_01_txt01: Kill all enemies", "sprite win_01_star01 [win_01_star01]", "label win_01_txt03: Lose less than half of your health", "sprite win_01_card03 [item_gold]", "label win_01_lv01: 1", "label win_01_nub02: +60");
		Hides("sprite win_01_star02 [win_01_star02]", "sprite win_01_btn01 [win_01_btn01]", "sprite win_01_btn11 [win_01_btn11]");
		Assert.True(GameContext.Instance.og_win);
		Assert.False(Mission("M002").is_locked);
		Until(() => GameContext.Instance.st_star_count == 2);
		Do("wait 1.1");
		Shows("label win_01_nub01: 60/100", "sprite win_01_progress01 [win_01_progress01] fill 0.60");
		// The first completion is logged with the mission id and today's day count since the Unix
		// epoch.
		Assert.Equal(new[] { "M001 " + (DateTime.Today - DateTime.UnixEpoch).Days }, Events("Level_Complete_First"));
		// Reloads to prove that the unlock, tried flag, stars and experience were saved and not
		// only held in memory.
		Restart();
		Assert.False(Mission("M002").is_locked);
		Assert.True(Mission("M001").isTried);
		Assert.Equal(2, ShooterData.Instance.GetMissionStarCount());
		Assert.Equal(60, GameContext.Instance.player_exp);
	}

	[Fact]
	public void ReplayedWinLogsNoFirstCompletionAndAFullBarRaisesTheLevel()
	{
		// Marks M001 as already won, so no Level_Complete_First event is expected.
		GameContext.Instance.SetKvPref("M001_win_first", true);
		// 50 + 60 = 110 passes the 100 needed at level 1: the level becomes 2 and 10 carries over,
		// while the win label still shows 110/100.
		GameContext.Instance.player_exp = 50;
		ShooterUIManager.Instance.Next("STATE_WIN");
		Do("wait 1.1");
		Assert.Empty(Events("Level_Complete_First"));
		Assert.Equal(2, GameContext.Instance.player_level);
		Assert.Equal(10, GameContext.Instance.player_exp);
		Shows("label levelup_01_lv01: 2", "label win_01_nub01: 110/100");
		// Backing out of the level-up screen returns to the win screen without applying the
		// level-up a second time.
		Do("back", "wait 1.1");
		Shows("label win_01_lv01: 1", "label win_01_nub02: +60", "label win_01_nub01: 110/100");
		Assert.False(Go("levelup_01panel").active);
		Assert.Equal(2, GameContext.Instance.player_level);
		Assert.Equal(10, GameContext.Instance.player_exp);
	}

	[Fact]
	public void BackIntoTheLevelUpScreenKeepsItsLevel()
	{
		GameContext.Instance.player_exp = 50;
		ShooterUIManager.Instance.Next("STATE_WIN");
		Do("wait 1.1");
		// Going to the rate screen and then back twice walks the history: first to the level-up
		// screen, still at level 2, then past it.
		ShooterUIManager.Instance.Next("STATE_RATE");
		Do("back");
		Shows("label levelup_01_lv01: 2");
		Do("back");
		Assert.False(Go("levelup_01panel").active);
	}

	[Fact]
	public void AWinAtTheLastLevelFillsTheBarAndRaisesNoLevel()
	{
		// At level 10, 990 + 60 = 1050 over a 1000 bar, yet no level-up screen opens and the level
		// stays 10.
		GameContext.Instance.player_level = 10;
		GameContext.Instance.player_exp = 990;
		ShooterUIManager.Instance.Next("STATE_WIN");
		Do("wait 1.1");
		Shows("label win_01_lv01: 10", "label win_01_nub01: 1050/1000", "sprite win_01_progress01 [win_01_progress01]");
		Assert.False(Go("levelup_01panel").active);
		Assert.Equal(10, GameContext.Instance.player_level);
		// A second battle at level 10 still shows the +60 gain and keeps btn11 hidden.
		battle = Battle("M001");
		ShooterUIManager.Instance.Next("STATE_WIN");
		Do("wait 0.1");
		Shows("label win_01_lv01: 10", "label win_01_nub02: +60");
		Hides("sprite win_01_btn11 [win_01_btn11]");
	}

	[Fact]
	public void NextMissionOfAnotherGroupNeedsItsStarsAndNothingUnlocksDuringTheFirstTutorial()
	{
		GameContext.Instance.player_level = 5;
		battle.missionInfo = Mission("M004");
		ShooterUIManager.Instance.Next("STATE_WIN");
		// Winning M004 alone leaves M005 locked.
		Assert.True(Mission("M005").is_locked);
		// Finished tasks on M001 and M002 raise the star total, after which the repeated win
		// unlocks M005.
		Mission("M001").finishedTaskCount = 3;
		Mission("M002").finishedTaskCount = 2;
		WinAgain();
		Assert.False(Mission("M005").is_locked);
		// With the mission and upgrade tutorials both unfinished, winning M005 must not unlock
		// M006.
		GameContext.Instance.tutorials_mission = false;
		GameContext.Instance.tutorials_upgrade = false;
		battle.missionInfo = Mission("M005");
		WinAgain();
		Assert.True(Mission("M006").is_locked);
	}

	/// <summary>
	/// Leaves the win state through a lose and comes back, so the win screen runs its unlock checks
	/// again with the current mission data.
	/// </summary>
	void WinAgain()
	{
		Do("wait 1.1");
		ShooterUIManager.Instance.Next("STATE_LOSE");
		Do("wait 1.1");
		ShooterUIManager.Instance.Next("STATE_WIN");
		Do("wait 0.1");
		Assert.True(Go("win_01panel").active);
	}

	[Fact]
	public void LoseShowsTasksWithoutStarsReplaysTheTweensCountsAndLogs()
	{
		// All three tasks are done, yet the lose screen shows no stars and grants +0 experience.
		Finish(true, true, true);
		ShooterUIManager.Instance.Next("STATE_LOSE");
		Shows("label lose_01_txt01: Kill all enemies", "label lose_01_nub02: +0");
		Hides("sprite lose_01_star01 [lose_01_star01]", "sprite lose_01_star02 [lose_01_star02]", "sprite lose_01_star03 [lose_01_star03]", "sprite lose_01panel [lose_01_bg]");
		// The panel starts hidden at anchor offset y 1 and slides to 0 within a second.
		Assert.Equal(1, Get<UIAnchor>("lose_01panel").relativeOffset.y);
		Do("wait 1");
		Shows("sprite lose_01panel [lose_01_bg]");
		Assert.Equal(0, Get<UIAnchor>("lose_01panel").relativeOffset.y);
		Assert.False(GameContext.Instance.og_win);
		Assert.Equal(1, GameContext.Instance.tmp_failed);
		// Failure events carry the install day, unlike the first-completion event, which uses days
		// since the epoch.
		Assert.Equal(new[] { "M001 " + GameContext.Instance.st_install_day }, Events("Level_Failed"));
		Assert.Equal(0, GameContext.Instance.player_exp);
	}

	/// <summary>
	/// Builds an opponent whose reward list holds the given rewards in the given order.
	/// </summary>
	static PlayerInfo Enemy(params Reward[] rewards)
	{
		PlayerInfo enemy = new PlayerInfo();
		enemy.Rewards.rewards.AddRange(rewards);
		return enemy;
	}

	/// <summary>
	/// Derives the icon path from the id, so Item("gold", 50) gets the icon UI/All0.item_gold and a
	/// count of 50.
	/// </summary>
	static Reward Item(string id, int count)
	{
		Reward reward = new Reward();
		reward.ItemId = id;
		reward.ItemIcon = "UI/All0.item_" + id;
		reward.ItemCount = count;
		return reward;
	}

	[Fact]
	public void PvpWinShowsTheOpponentAndGrantsTheRewards()
	{
		// Rank 3 selects the rank_03 icon on the win panel.
		battle.playerInfo = new PlayerInfo { Name = "Rival", Rank = 3 };
		battle.enemyInfo = Enemy(Item("PVP1", 1), Item("gold", 50), Item("PVP9", 1));
		ShooterUIManager.Instance.Next("STATE_PVP_WIN");
		Shows("label pvpwin_01_name: Rival", "label pvpwin_01_rank: You Win!", "sprite pvpwin_01_icon [rank_03]", "sprite pvpwin_01_star01 [item_gold]", "label pvpwin_01_txt01: 200", "sprite pvpwin_01_star02 [item_gold]", "label pvpwin_01_txt02: 50");
		// The third reward, PVP9, leaves both its icon and its count hidden.
		Assert.False(Get<UISprite>("pvpwin_01_star03").enabled || Get<UILabel>("pvpwin_01_txt03").enabled);
		// Waits for the 50 gold grant to be logged before reading the balance, and Restart then
		// checks that it was saved.
		Until(() => Logged("items: gold +50 from Mission"));
		Assert.Equal(250, ShooterData.Instance.GetItemInfo("gold").count);
		Restart();
		Assert.Equal(250, ShooterData.Instance.GetItemInfo("gold").count);
	}

	[Fact]
	public void PvpLoseShowsAndGrantsHalfOfThePlainRewards()
	{
		battle.playerInfo = new PlayerInfo { Name = "Rival", Rank = 1 };
		// A loss halves the gold, and 9 / 2 rounds down to 4, which is shown and granted; the
		// medal and PVP1 rewards show nothing, and no diamonds are granted.
		battle.enemyInfo = Enemy(Item("gold", 9), Item("medal", 4), Item("PVP1", 1));
		ShooterUIManager.Instance.Next("STATE_PVP_LOSE");
		Shows("label pvplose_01_rank: You Lose!", "sprite pvplose_01_star01 [item_gold]", "label pvplose_01_txt01: 4");
		Assert.False(Get<UISprite>("pvplose_01_star02").enabled || Get<UISprite>("pvplose_01_star03").enabled);
		Hides("sprite pvplose_01panel [pvplose_01_bg]");
		Assert.Equal(1, Get<UIAnchor>("pvplose_01panel").relativeOffset.y);
		Do("wait 1");
		Shows("sprite pvplose_01panel [pvplose_01_bg]");
		Assert.Equal(1, GameContext.Instance.tmp_failed);
		Until(() => Logged("items: gold +4 from Mission"));
		Assert.Equal(4, ShooterData.Instance.GetItemInfo("gold").count);
		Assert.Equal(0, ShooterData.Instance.GetItemInfo("diamond").count);
	}

	/// <summary>
	/// Test task that pushes the level-up state with level 7 and queues a widget task in the same
	/// run.
	/// </summary>
	class Forward : AbsShooterNormalTask
	{
		public override void OnProccess()
		{
			ChangeState("STATE_LEVELUP", 7);
			Submit(new UIShowUIWidgetTask("warning_01", true));
		}
	}

	/// <summary>
	/// Test task that returns to the previous UI state.
	/// </summary>
	class Back : AbsShooterNormalTask
	{
		public override void OnProccess()
		{
			BackState();
		}
	}

	[Fact]
	public void TasksMoveTheUiForwardAndBackAndQueueOtherTasks()
	{
		ShooterUIManager.Instance.Next("STATE_WIN");
		Submit(new Forward());
		Engine.Frame();
		Shows("label levelup_01_lv01: 7", "sprite warning_01 [warning_01]");
		// Back undoes the level-up push and leaves the win panel showing.
		Submit(new Back());
		Assert.False(Go("levelup_01panel").active);
		Assert.True(Go("win_01panel").active);
	}

	[Fact]
	public void MovesAreIgnoredUntilTheStateIsReady()
	{
		ShooterUIManager.Instance.Next("STATE_WIN");
		Engine.Frame();
		// Both moves come in the same frame: the rate move is taken, and the level-up move is
		// dropped because the rate state is not ready yet.
		ShooterUIManager.Instance.Next("STATE_RATE");
		ShooterUIManager.Instance.Next("STATE_LEVELUP", 2);
		Engine.Frame();
		Assert.True(Go("rate_01panel").active);
		Assert.False(Go("levelup_01panel").active);
		Assert.True(Go("win_01panel").active);
		// Last steps back from the rate screen to the win screen.
		ShooterUIManager.Instance.Last();
		Assert.False(Go("rate_01panel").active);
		Assert.True(Go("win_01panel").active);
	}
}
