// Stand-in for the game server's protocol messages (generated protocol buffer classes in the
// real client): plain data classes with the members the game reads.
using System.Collections.Generic;

namespace com.veltevia.gameserver.shooter
{
	public class ShooterResponse
	{
		public static class Types
		{
			public class Reward
			{
				public string ItemId;
				public string ItemIcon;
				public int ItemCount;
			}
		}
	}
}

namespace com.veltevia.gameserver.data
{
	using Reward = com.veltevia.gameserver.shooter.ShooterResponse.Types.Reward;

	public class RewardList
	{
		public List<Reward> rewards = new List<Reward>();

		public Reward GetReward(int index)
		{
			return rewards[index];
		}
	}

	public class PlayerInfo
	{
		public string Name;
		public int Rank;
		public RewardList Rewards = new RewardList();
	}
}
