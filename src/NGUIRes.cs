using Jalrinor.Cs;

/// <summary>
/// Shortcuts for setting widgets; an icon is named "Atlas/Path.spriteName".
/// </summary>
public static class NGUIRes
{
	public static void SetIcon(UISprite sprite, string icon, bool makePixelPerfect)
	{
		sprite.spriteName = icon.Substring(icon.LastIndexOf('.') + 1);
		if(makePixelPerfect)
		{
			sprite.MakePixelPerfect();
		}
	}

	public static void SetIcon(string name, string icon)
	{
		SetIcon(GameObjectPool.Instance.FindComponent<UISprite>(name), icon, false);
	}

	public static void SetText(UILabel label, string text)
	{
		label.text = text;
	}

	public static void SetEnabled(string name, bool enabled)
	{
		GameObjectPool.Instance.FindComponent<UIWidget>(name).enabled = enabled;
	}
}
