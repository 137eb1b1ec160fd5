using System;
using Jalrinor.Cs;

/// <summary>
/// Shows the player's level and xp on a result panel. A win adds the mission's xp: the gain is
/// rolled on the xp label while the bar fills, and a full bar raises the level and moves on to
/// STATE_LEVELUP. A loss adds nothing.
/// </summary>
public class LevelUp : AbsShooterNormalTask
{
	string lvName;
	string progressName;
	string nub01Name;
	string nub02Name;
	bool isWin;

	public LevelUp(string lvName, string progressName, string nub01Name, string nub02Name, bool isWin)
	{
		this.lvName = lvName;
		this.progressName = progressName;
		this.nub01Name = nub01Name;
		this.nub02Name = nub02Name;
		this.isWin = isWin;
	}

	public override void OnProccess()
	{
		GameContext context = GameContext.Instance;
		int level = context.player_level;
		int exp = context.player_exp;
		int need = ShooterData.Instance.GetLevelExp(level);
		int gain = isWin ? ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying").missionInfo.exp : 0;
		int total = exp + gain;
		bool levelUp = total >= need;
		if(levelUp)
		{
			context.player_level = level + 1;
			context.player_exp = total - need;
		}
		else
		{
			context.player_exp = total;
		}
		goPool.FindComponent<UILabel>(lvName).text = level.ToString();
		goPool.FindComponent<UILabel>(nub02Name).text = "+" + gain;
		Submit(new UILabelRandomTask(goPool.FindComponent<UILabel>(nub01Name), exp, total, total + "/" + need, "{0}/" + need, 1f));
		Submit(new UISpriteProgressTask(goPool.FindComponent<UISprite>(progressName), exp * 1f / need, Math.Min(total * 1f / need, 1f), 1f, () =>
		{
			if(levelUp)
			{
				ChangeState("STATE_LEVELUP", level + 1);
			}
		}));
	}
}
