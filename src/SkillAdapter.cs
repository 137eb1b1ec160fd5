using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ready screen's random skill: its buy button rolls one of the data's skills.
/// </summary>
public class SkillAdapter : MonoBehaviour
{
	[Serializable]
	public class RandomSkill
	{
		public NGUIClick buy;
		public UISprite icon;
		public UILabel title;
	}

	public RandomSkill randomSkill = new RandomSkill();

	void Start()
	{
		randomSkill.buy.onClick += OnRandomSkillClick;
	}

	/// <summary>
	/// Shows the rolled skill; while the energy-free skill is shown, the next start costs nothing.
	/// </summary>
	public void OnRandomSkillClick(GameObject go, object obj)
	{
		List<SkillInfo> skills = ShooterData.Instance.GetRandomSkills();
		SkillInfo skill = skills[UnityEngine.Random.Range(0, skills.Count)];
		NGUIRes.SetIcon(randomSkill.icon, skill.icon, true);
		NGUIRes.SetText(randomSkill.title, skill.name);
		GameContext.Instance.tmp_energy_free = skill.energy_free;
	}
}
