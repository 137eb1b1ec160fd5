using System.Collections;
using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// A balloon with an icon and a text that rises beside a widget and then hides.
/// </summary>
public class UIBallon : SingletonScript<UIBallon>
{
	public GameObject balloon;
	public UIAnchor anchor;
	public UISprite icon;
	public UILabel label;

	public void Show(UIAnchor target, string iconName, string text, Vector2 fromOffset, Vector2 toOffset, float time)
	{
		StartCoroutine(Move(target, iconName, text, fromOffset, toOffset, time));
	}

	IEnumerator Move(UIAnchor target, string iconName, string text, Vector2 fromOffset, Vector2 toOffset, float time)
	{
		anchor.container = target.container;
		anchor.side = target.side;
		NGUIRes.SetIcon(icon, iconName, true);
		label.text = text;
		balloon.SetActiveRecursively(true);
		for(float t = 0; t < time; t += Time.deltaTime)
		{
			anchor.relativeOffset = new Vector2(target.relativeOffset.x + Mathf.Lerp(fromOffset.x, toOffset.x, t / time), target.relativeOffset.y + Mathf.Lerp(fromOffset.y, toOffset.y, t / time));
			yield return null;
		}
		balloon.SetActiveRecursively(false);
	}
}
