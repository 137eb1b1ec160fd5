using System;
using Jalrinor.Cs;

/// <summary>
/// Shows the player's level and xp on a result panel. A win adds the mission's xp: the gain is
/// rolled on the xp label while the bar fills, and a full bar raises the level, up to the data's
/// last, and moves on to STATE_LEVELUP. A loss adds nothing.
/// </summary>
public class LevelUp : AbsShooterNormalTask
{
	/// <summary>
	/// The level label of the result last shown and what it showed. A result panel lives as long
	/// as its battle's scene, so a move back to it shows the same result and saves nothing.
	/// </summary>
	static UILabel shownOn;
	static int level;
	static int exp;
	static int gain;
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
		UILabel lvLabel = goPool.FindComponent<UILabel>(lvName);
		bool again = lvLabel == shownOn;
		if(!again)
		{
			shownOn = lvLabel;
			level = context.player_level;
			exp = context.player_exp;
			gain = isWin ? ShooterSceneParam.GetSceneParam<PlayingSceneParam>("ShooterPlaying").missionInfo.exp : 0;
		}
		int need = ShooterData.Instance.GetLevelExp(level);
		int total = exp + gain;
		bool levelUp = total >= need && level < ShooterData.Instance.GetMaxLevel();
		if(!again)
		{
			context.player_level = levelUp ? level + 1 : level;
			context.player_exp = levelUp ? total - need : total;
		}
		lvLabel.text = level.ToString();
		goPool.FindComponent<UILabel>(nub02Name).text = "+" + gain;
		Submit(new UILabelRandomTask(goPool.FindComponent<UILabel>(nub01Name), exp, total, total + "/" + need, "{0}/" + need, 1f));
		Submit(new UISpriteProgressTask(goPool.FindComponent<UISprite>(progressName), exp * 1f / need, Math.Min(total * 1f / need, 1f), 1f, () =>
		{
			if(levelUp && !again)
			{
				ChangeState("STATE_LEVELUP", level + 1);
			}
		}));
	}
}
