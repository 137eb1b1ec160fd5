using UnityEngine;

/// <summary>
/// The UI over an enemy: its load bar and time. While shown it sits yOffset (a screen
/// fraction) above the enemy and counts the time it has been shown.
/// </summary>
public class EnemyTag : MonoBehaviour
{
	public UIAnchor anchor;
	public UIPanel uiPanel;
	public UISprite loadBg;
	public UISprite loadProgress;
	public UILabel loadTime;
	public float yOffset = 0.1f;
	public float enabledTime;

	public void SetUI(bool show)
	{
		anchor.gameObject.SetActiveRecursively(show);
	}

	void Update()
	{
		if(anchor.gameObject.active)
		{
			enabledTime += GameManager.Instance.DeltaTime;
			Vector3 point = Camera.main.WorldToScreenPoint(transform.position);
			anchor.relativeOffset = new Vector2(point.x / Screen.width, point.y / Screen.height + yOffset);
		}
	}
}
