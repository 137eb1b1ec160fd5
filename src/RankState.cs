/*
 * Shows the end-of-match panels for mission wins, mission losses, PvP wins and PvP losses as four
 * UI states. Each state's Usurp coroutine turns on its panel and reads the PlayingSceneParam
 * stored under "ShooterPlaying". It then fills the panel's task slots or reward slots from that
 * parameter. Data changes are saved through SingletonScript<ThreadHandler>.Instance.Run. All four
 * states write GameContext.Instance.og_win, and the two losing states also add to tmp_failed. The
 * two mission states override Usurped, which hides the panel and restores the time scale unless
 * the next state keeps the panel on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jalrinor.Cs;
using UnityEngine;
using com.veltevia.gameserver.data;
using com.veltevia.gameserver.api;
using com.veltevia.gameserver;
using Jalrinor.Excel;
using Jalrinor.Debugs;
using Google.ProtocolBuffers;
using Jalrinor.Utility;
using Reward = com.veltevia.gameserver.shooter.ShooterResponse.Types.Reward;

/// <summary>
/// Mission win state: binds the three tasks, shows dropped items, may unlock the next mission,
/// marks this mission tried and logs a first completion. Key is "STATE_WIN" and GoName is
/// "win_01panel".
/// </summary>
public class WinState : AbsShooterPanelCoroutineUIState
{
    /// <summary>
    /// Does nothing; all panel setup happens in Usurp.
    /// </summary>
    public override void Reset(Jalrinor.UI.AbsUIState fromState, params object[] messages)
    {
    }

    public override System.Collections.IEnumerator Usurp(Jalrinor.UI.AbsUIState state, params object[] messages)
    {
        // The win states set og_win to true and the lose states set it to false, so it holds the
        // outcome of the last result panel shown.
        GameContext.Instance.og_win = true;
        GameObjectPool.Instance.Find("win_01panel").SetActiveRecursively(true);
        // Only btn01 is hidden at entry; win_01_btn11 is hidden after the first yield at the end
        // of this coroutine.
        GameObjectPool.Instance.Find("win_01_btn01").SetActiveRecursively(false);

        PlayingSceneParam p = ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying");
        // Called before the task slots are bound; LoseState binds the same slots without calling
        // it.
        p.missionInfo.CalcFinishedTaskCount();
        // All three task slots are bound, as on the lose panel.
        Submit(new UITaskInfoBinder("win_01_txt01", null, "win_01_star01", p.missionInfo.taskInfos[0]));
        // The binders index taskInfos 0 to 2, so the mission must carry at least three task infos.
        Submit(new UITaskInfoBinder("win_01_txt02", null, "win_01_star02", p.missionInfo.taskInfos[1]));
        Submit(new UITaskInfoBinder("win_01_txt03", null, "win_01_star03", p.missionInfo.taskInfos[2]));

        // Icons are collected in item1, item2, item3 order, skipping items that did not drop, so
        // the list holds zero to three entries.
        List<string> icons = new List<string>();

        if (p.missionInfo.item1droped)
        {
            icons.Add(ShooterData.Instance.GetItemInfo(p.missionInfo.drop_item1).icon);
        }
        if (p.missionInfo.item2droped)
        {
            icons.Add(ShooterData.Instance.GetItemInfo(p.missionInfo.drop_item2).icon);
        }
        if (p.missionInfo.item3droped)
        {
            icons.Add(ShooterData.Instance.GetItemInfo(p.missionInfo.drop_item3).icon);
        }
        // Cards fill in reverse: the first collected icon goes to card03, the second to card02 and
        // the third to card01. If only item2 and item3 dropped, item2's icon lands on card03,
        // item3's on card02, and card01 is not set here.
        for (int i = 0; i < icons.Count; i++)
        {
            switch (i)
            {
                case 0:
                    NGUIRes.SetIcon("win_01_card03", icons[i]);
                    break;
                case 1:
                    NGUIRes.SetIcon("win_01_card02", icons[i]);
                    break;
                case 2:
                    NGUIRes.SetIcon("win_01_card01", icons[i]);
                    break;
            }
        }
        // The next mission's unlock is tried only when tutorials_all is false, or when it is true
        // and tutorials_mission or tutorials_upgrade is also true.
        var next = ShooterData.Instance.GetNextMissionInfo(p.missionInfo.ID);
        if (next != null)
            if (GameContext.Instance.tutorials_all == false || (GameContext.Instance.tutorials_all == true && (GameContext.Instance.tutorials_mission == true || GameContext.Instance.tutorials_upgrade == true)))
            {
                // True when the next mission's group needs no download, or needs one and
                // IsDownloaded reports it present.
                bool installed = (ShooterData.Instance.IsNeedDownload(next.mission_group) && ShooterData.Instance.IsDownloaded(next.mission_group)) || !ShooterData.Instance.IsNeedDownload(next.mission_group);
                // The unlock also needs the next mission to share this mission's group or the
                // player's total mission stars to reach its star_limit. With star_limit 30, 28
                // stars and a different group, it stays locked.
                if (installed)
                    if (p.missionInfo.mission_group == next.mission_group || next.star_limit <= ShooterData.Instance.GetMissionStarCount())
                        if (next.is_locked)
                        {
                            // The flag is cleared in memory at once and the save runs through
                            // ThreadHandler.Run; an already unlocked mission is not saved again.
                            next.is_locked = false;
                            SingletonScript<ThreadHandler>.Instance.Run(() =>
                            {
                                ShooterData.Instance.Update<MissionInfo>(next);
                                return 0;
                            });
                        }

            }
        // isTried is set before the save is queued so the saved record includes it. The second
        // delegate then reads the star count back into GameContext.Instance.st_star_count.
        p.missionInfo.isTried = true;
        SingletonScript<ThreadHandler>.Instance.Run(() =>
        {
            ShooterData.Instance.Update<MissionInfo>(p.missionInfo);
            return 0;
        }, (_) =>
        {
            GameContext.Instance.st_star_count = ShooterData.Instance.GetMissionStarCount();
        });

        // Marked available before the LevelUp binder is submitted; the last LevelUp argument is
        // true here and false in LoseState.
        IsAvailable = true;
        Submit(new LevelUp("win_01_lv01", "win_01_progress01", "win_01_nub01", "win_01_nub02", true));
        // Both mission result panels request the feature view at Platform.LAND_BOTTOM.
        Platform.ShowFeatureviewRect(Platform.LAND_BOTTOM);
        // The pref key is the mission ID followed by "_win_first", so mission "M12" uses
        // "M12_win_first". The first-completion event fires once per mission, and later wins find
        // the flag set and skip it.
        if (GameContext.Instance.GetKvPref<bool>(p.missionInfo.ID + "_win_first") == false)
        {
            FlurryLogger.Instance.Level_Complete_First(p.missionInfo.ID, GameContext.Instance.st_install_day);
            GameContext.Instance.SetKvPref<bool>(p.missionInfo.ID + "_win_first", true);
        }

        // Waits one frame before hiding win_01_btn11.
        yield return null;

        GameObjectPool.Instance.Find("win_01_btn11").SetActiveRecursively(false);
    }

    /// <summary>
    /// Leaving for LevelupState or RateState keeps the panel as it is. Any other next state
    /// restores the time scale. In the "ShooterLoading" and "ShooterLoadingMission" scenes only
    /// Time.timeScale is reset. Elsewhere the panel is hidden and ShooterGameTricker's own
    /// timeScale is set to 1.
    /// </summary>
    public override System.Collections.IEnumerator Usurped(Jalrinor.UI.AbsUIState state, params object[] messages)
    {
        if (!(state is LevelupState) && !(state is RateState))
        {
            if (Application.loadedLevelName != "ShooterLoading" && Application.loadedLevelName != "ShooterLoadingMission")
            {
                GameObjectPool.Instance.Find("win_01panel").SetActiveRecursively(false);
                SingletonScript<ShooterGameTricker>.Instance.timeScale = 1f;
            }
            else
            {
                Time.timeScale = 1f;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Key for this state; the other three states use "STATE_LOSE", "STATE_PVP_WIN" and
    /// "STATE_PVP_LOSE".
    /// </summary>
    public override string Key()
    {
        return "STATE_WIN";
    }

    Jalrinor.UI.AbsUIState lastState = null;
    public override Jalrinor.UI.AbsUIState LastState
    {
        get
        {
            return lastState;
        }
    }

    /// <summary>
    /// Same name as the panel object turned on in Usurp.
    /// </summary>
    public override string GoName()
    {
        return "win_01panel";
    }
}

/// <summary>
/// Mission lose state: binds the three tasks with their stars switched off, shows level progress,
/// replays the panel's intro tweens and logs the failure.
/// </summary>
public class LoseState : AbsShooterPanelCoroutineUIState
{
    public override void Reset(Jalrinor.UI.AbsUIState fromState, params object[] messages)
    {
    }

    public override System.Collections.IEnumerator Usurp(Jalrinor.UI.AbsUIState state, params object[] messages)
    {
        GameContext.Instance.og_win = false;
        // Counts every shown loss; PvpLoseState increments the same counter.
        GameContext.Instance.tmp_failed += 1;
        GameObjectPool.Instance.Find("lose_01panel").SetActiveRecursively(true);
        GameObjectPool.Instance.Find("lose_01_btn01").SetActiveRecursively(false);
        // Unlike WinState, both buttons are hidden at entry and nothing is re-shown later in this
        // coroutine.
        GameObjectPool.Instance.Find("lose_01_btn11").SetActiveRecursively(false);

        PlayingSceneParam p = ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying");
        Submit(new UITaskInfoBinder("lose_01_txt01", null, "lose_01_star01", p.missionInfo.taskInfos[0]));
        Submit(new UITaskInfoBinder("lose_01_txt02", null, "lose_01_star02", p.missionInfo.taskInfos[1]));
        Submit(new UITaskInfoBinder("lose_01_txt03", null, "lose_01_star03", p.missionInfo.taskInfos[2]));

        // The star sprites are disabled after the binders are submitted.
        NGUIRes.SetEnabled("lose_01_star01", false);
        NGUIRes.SetEnabled("lose_01_star02", false);
        NGUIRes.SetEnabled("lose_01_star03", false);

        IsAvailable = true;
        Submit(new LevelUp("lose_01_lv01", "lose_01_progress01", "lose_01_nub01", "lose_01_nub02", false));
        Platform.ShowFeatureviewRect(Platform.LAND_BOTTOM);


        // Both tween components must be on lose_01panel, or the calls below fail on null.
        // Resetting to the beginning and re-enabling them replays the intro each time the state is
        // entered.
        TweenAnchor ts = GameObjectPool.Instance.FindComponent<TweenAnchor>("lose_01panel");
        TweenAlpha ta = GameObjectPool.Instance.FindComponent<TweenAlpha>("lose_01panel");
        ts.ResetToBeginning();
        ts.enabled = true;
        ta.ResetToBeginning();
        ta.enabled = true;
        // Logged on every loss, unlike the win event, which is logged only on the first win per
        // mission.
        FlurryLogger.Instance.Level_Failed(p.missionInfo.ID, GameContext.Instance.st_install_day);

        yield return null;
    }

    public override System.Collections.IEnumerator Usurped(Jalrinor.UI.AbsUIState state, params object[] messages)
    {
        // Only LevelupState keeps the panel; unlike WinState, a RateState transition hides it.
        if (!(state is LevelupState))
        {
            if (Application.loadedLevelName != "ShooterLoading" && Application.loadedLevelName != "ShooterLoadingMission")
            {
                GameObjectPool.Instance.Find("lose_01panel").SetActiveRecursively(false);
                SingletonScript<ShooterGameTricker>.Instance.timeScale = 1f;
            }
            else
            {
                Time.timeScale = 1f;
            }
        }
        yield return null;
    }

    public override string Key()
    {
        return "STATE_LOSE";
    }

    Jalrinor.UI.AbsUIState lastState = null;
    public override Jalrinor.UI.AbsUIState LastState
    {
        get
        {
            return lastState;
        }
    }

    public override string GoName()
    {
        return "lose_01panel";
    }
}

/// <summary>
/// PvP win state: shows the player's name and rank icon, fills three reward slots from the enemy's
/// reward list and grants the plain item rewards in the background.
/// </summary>
public class PvpWinState : AbsShooterPanelCoroutineUIState
{
    public override void Reset(Jalrinor.UI.AbsUIState fromState, params object[] messages)
    {
    }

    

    public override System.Collections.IEnumerator Usurp(Jalrinor.UI.AbsUIState state, params object[] messages)
    {
        GameContext.Instance.og_win = true;        
        GameObjectPool.Instance.Find("pvpwin_01panel").SetActiveRecursively(true);

        PlayingSceneParam p = ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying");

        
        IsAvailable = true;
        // GetReward is called with indexes 0 to 2, so the enemy info must carry at least three
        // rewards.
        Reward reward1 = p.enemyInfo.Rewards.GetReward(0);
        Reward reward2 = p.enemyInfo.Rewards.GetReward(1);
        Reward reward3 = p.enemyInfo.Rewards.GetReward(2);
        List<RewardInfo> pvp1 = null;
        List<RewardInfo> pvp2 = null;
        List<RewardInfo> pvp3 = null;
        // An ItemId containing "PVP" is expanded through ShooterData.Reward with count 1. Only the
        // first RewardInfo of the result is shown.
        if (reward1.ItemId.Contains("PVP"))
        {            
             pvp1 = ShooterData.Instance.Reward(reward1.ItemId,1, true);
        }
        if (reward2.ItemId.Contains("PVP"))
        {
            pvp2 = ShooterData.Instance.Reward(reward2.ItemId, 1, true);
        }
        if (reward3.ItemId.Contains("PVP"))
        {
            pvp3 = ShooterData.Instance.Reward(reward3.ItemId, 1, true);
        }

        // The rank label gets the fixed text "You Win!"; the icon comes from the player's rank
        // through GetMilitaryIcon.
        GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_name").text = p.playerInfo.Name;
        GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_rank").text = "You Win!";
        NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_icon"), ShooterData.GetMilitaryIcon(p.playerInfo.Rank), true);

        // Each slot takes one of three paths. A PVP reward that expanded to a non-empty list shows
        // that entry's item icon and rewardCount. A non-PVP reward, including "medal" and "score",
        // shows its own icon and ItemCount. A PVP reward that expanded to null or an empty list
        // hides the slot.
        if (pvp1 != null && pvp1.Count>0)
        {
            ItemInfo itemInfo = ShooterData.Instance.GetItemInfo(pvp1[0].ItemInfo_ID);
            NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star01"), itemInfo.icon, true);
            NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt01"), pvp1[0].rewardCount.ToString());
            GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star01").enabled=true;
            GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt01").enabled = true;
        }
        else if (!reward1.ItemId.Contains("PVP"))
        {
            NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star01"), reward1.ItemIcon, true);
            NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt01"), reward1.ItemCount.ToString());
            GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star01").enabled = true;
            GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt01").enabled = true;
        }
        else
        {
            GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star01").enabled = false;
            GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt01").enabled = false;
        }

        // Same three-way rule as slot 1, for the second reward.
        if (pvp2 != null && pvp2.Count > 0)        
        {
            ItemInfo itemInfo = ShooterData.Instance.GetItemInfo(pvp2[0].ItemInfo_ID);
            NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star02"), itemInfo.icon, true);
            NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt02"), pvp2[0].rewardCount.ToString());
            GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star02").enabled = true;
            GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt02").enabled = true;
        }
        else if (!reward2.ItemId.Contains("PVP"))
        {
            NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star02"), reward2.ItemIcon, true);
            NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt02"), reward2.ItemCount.ToString());
            GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star02").enabled = true;
            GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt02").enabled = true;
        }
        else
        {
            GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star02").enabled = false;
            GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt02").enabled = false;
        }

        // Same three-way rule, for the third reward.
        if (pvp3 != null && pvp3.Count > 0)
        {
            ItemInfo itemInfo = ShooterData.Instance.GetItemInfo(pvp3[0].ItemInfo_ID);
            NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star03"), itemInfo.icon, true);
            NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt03"), pvp3[0].rewardCount.ToString());
            GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star03").enabled = true;
            GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt03").enabled = true;
        }
        else if (!reward3.ItemId.Contains("PVP"))
        {
            NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star03"), reward3.ItemIcon, true);
            NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt03"), reward3.ItemCount.ToString());
            GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star03").enabled = true;
            GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt03").enabled = true;
        }
        else
        {
            GameObjectPool.Instance.FindComponent<UISprite>("pvpwin_01_star03").enabled = false;
            GameObjectPool.Instance.FindComponent<UILabel>("pvpwin_01_txt03").enabled = false;
        }

        // Only rewards that are not "medal", not "score" and do not contain "PVP" are added to
        // items here, at their full ItemCount. Medal and score rewards are displayed but not
        // granted by this code, and expanded PVP rewards are not granted here.
        SingletonScript<ThreadHandler>.Instance.Run(() =>
        {
            if (!"medal".Equals(reward1.ItemId) && !"score".Equals(reward1.ItemId) && !reward1.ItemId.Contains("PVP"))
            {
                ShooterData.Instance.UpdateItemInfo("Mission", reward1.ItemId, reward1.ItemCount, false, false);
            }
            if (!"medal".Equals(reward2.ItemId) && !"score".Equals(reward2.ItemId) && !reward2.ItemId.Contains("PVP"))
            {
                ShooterData.Instance.UpdateItemInfo("Mission", reward2.ItemId, reward2.ItemCount, false, false);
            }
            if (!"medal".Equals(reward3.ItemId) && !"score".Equals(reward3.ItemId) && !reward3.ItemId.Contains("PVP"))
            {
                ShooterData.Instance.UpdateItemInfo("Mission", reward3.ItemId, reward3.ItemCount, false, false);
            }
        });

        yield return null;
    }

    public override string Key()
    {
        // The state keys are distinct, and each state returns its own panel name from GoName.
        return "STATE_PVP_WIN";
    }

    Jalrinor.UI.AbsUIState lastState = null;
    public override Jalrinor.UI.AbsUIState LastState
    {
        get { return lastState; }
    }

    public override string GoName()
    {
        return "pvpwin_01panel";
    }
}

/// <summary>
/// PvP lose state: shows the player's name and rank icon and half of each plain reward, grants
/// those halves in the background, and replays the panel tweens.
/// </summary>
public class PvpLoseState : AbsShooterPanelCoroutineUIState
{
    public override void Reset(Jalrinor.UI.AbsUIState fromState, params object[] messages)
    {
    }

    public override System.Collections.IEnumerator Usurp(Jalrinor.UI.AbsUIState state, params object[] messages)
    {
        // Records a loss in the same GameContext fields that LoseState uses.
        GameContext.Instance.og_win = false;
        GameContext.Instance.tmp_failed += 1;
        GameObjectPool.Instance.Find("pvplose_01panel").SetActiveRecursively(true);

        PlayingSceneParam p = ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying");

        IsAvailable = true;
        // Reads the same three reward entries as PvpWinState, so three rewards are required here
        // too.
        Reward reward1 = p.enemyInfo.Rewards.GetReward(0);
        Reward reward2 = p.enemyInfo.Rewards.GetReward(1);
        Reward reward3 = p.enemyInfo.Rewards.GetReward(2);

        GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_name").text = p.playerInfo.Name;
        GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_rank").text = "You Lose!";
        NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_icon"), ShooterData.GetMilitaryIcon(p.playerInfo.Rank), true);
        // Only plain rewards are shown: "medal", "score" and any PVP reward hide their slot,
        // whereas the win panel still displays medal and score. Counts are halved with integer
        // division, so 5 shows as 2 and 1 shows as 0.
        if (!"medal".Equals(reward1.ItemId) && !"score".Equals(reward1.ItemId) && !reward1.ItemId.Contains("PVP"))
        {
            NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_star01"), reward1.ItemIcon, true);
            NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_txt01"), (reward1.ItemCount / 2).ToString());
            GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_star01").enabled = true;
            GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_txt01").enabled = true; 
        }
        else
        {
            GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_star01").enabled = false;
            GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_txt01").enabled = false; 
        }

        // Same filter and halving for the second reward.
        if (!"medal".Equals(reward2.ItemId) && !"score".Equals(reward2.ItemId) && !reward2.ItemId.Contains("PVP"))
        {
            NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_star02"), reward2.ItemIcon, true);
            NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_txt02"), (reward2.ItemCount / 2).ToString());
            GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_star02").enabled = true;
            GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_txt02").enabled = true; 
        }
        else
        {
            GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_star02").enabled = false;
            GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_txt02").enabled = false; 
        }

        // Same filter and halving for the third reward.
        if (!"medal".Equals(reward3.ItemId) && !"score".Equals(reward3.ItemId) && !reward3.ItemId.Contains("PVP"))
        {
            NGUIRes.SetIcon(GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_star03"), reward3.ItemIcon, true);
            NGUIRes.SetText(GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_txt03"), (reward3.ItemCount / 2).ToString());
            GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_star03").enabled = true;
            GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_txt03").enabled = true;
        }
        else
        {
            GameObjectPool.Instance.FindComponent<UISprite>("pvplose_01_star03").enabled = false;
            GameObjectPool.Instance.FindComponent<UILabel>("pvplose_01_txt03").enabled = false;
        }

        // Grants use the same filter and the same halved count, so each granted amount matches the
        // number on the panel.
        SingletonScript<ThreadHandler>.Instance.Run(() =>
        {
            if (!"medal".Equals(reward1.ItemId) && !"score".Equals(reward1.ItemId) && !reward1.ItemId.Contains("PVP"))
            {
                ShooterData.Instance.UpdateItemInfo("Mission", reward1.ItemId, reward1.ItemCount / 2, false, false);
            }
            if (!"medal".Equals(reward2.ItemId) && !"score".Equals(reward2.ItemId) && !reward2.ItemId.Contains("PVP"))
            {
                ShooterData.Instance.UpdateItemInfo("Mission", reward2.ItemId, reward2.ItemCount / 2, false, false);
            }
            if (!"medal".Equals(reward3.ItemId) && !"score".Equals(reward3.ItemId) && !reward3.ItemId.Contains("PVP"))
            {
                ShooterData.Instance.UpdateItemInfo("Mission", reward3.ItemId, reward3.ItemCount / 2, false, false);
            }
        });

        // This panel's own tweens are restarted, as the mission lose panel restarts its own.
        TweenAnchor ts = GameObjectPool.Instance.FindComponent<TweenAnchor>("pvplose_01panel");
        // Both tween components must exist on pvplose_01panel, or the reset calls below fail on
        // null.
        TweenAlpha ta = GameObjectPool.Instance.FindComponent<TweenAlpha>("pvplose_01panel");
        ts.ResetToBeginning();
        ts.enabled = true;
        ta.ResetToBeginning();
        ta.enabled = true;

        yield return null;
    }

    /// <summary>
    /// No Usurped is defined in either PvP state, so these panels are not hidden or time-scaled by
    /// code here.
    /// </summary>
    public override string Key()
    {
        return "STATE_PVP_LOSE";
    }

    Jalrinor.UI.AbsUIState lastState = null;
    public override Jalrinor.UI.AbsUIState LastState
    {
        get { return lastState; }
    }

    /// <summary>
    /// Matches the panel turned on at the start of Usurp.
    /// </summary>
    public override string GoName()
    {
        return "pvplose_01panel";
    }
}
