using System;
using UnityEngine;
using Jalrinor.Cs;

namespace Jalrinor.Tutorials
{
	/// <summary>
	/// Shows the tutorial's guide: a dark cover, a text panel, a copy of the widget to touch
	/// above the cover and an arrow beside it.
	/// </summary>
	public class UIGuider : SingletonScript<UIGuider>
	{
		public enum ArrowDirection
		{
			TopLeft,
			TopRight,
			BottomLeft,
			BottomRight,
		}

		public GameObject blackBg;
		public GameObject content;
		public UILabel contentLabel;
		public UIAnchor arrow;
		private GameObject guide;

		public void ShowContent(string text)
		{
			content.SetActiveRecursively(true);
			contentLabel.text = text;
		}

		public void HideContent()
		{
			content.SetActiveRecursively(false);
		}

		public void Show(string targetName, string guideName)
		{
			Show(GameObjectPool.Instance.Find(targetName), guideName);
		}

		/// <summary>
		/// Replaces the guide with a copy of target named guideName; the copy's click listeners
		/// are empty, so only its UIEvent reaches the tutorial.
		/// </summary>
		public void Show(GameObject target, string guideName)
		{
			HideGuide();
			guide = (GameObject)Instantiate(target);
			guide.name = guideName;
			guide.transform.parent = transform;
		}

		public void HideGuide()
		{
			if(guide != null)
			{
				Destroy(guide);
				guide = null;
			}
		}

		public void ShowArrow(string targetName, ArrowDirection direction)
		{
			ShowArrow(GameObjectPool.Instance.Find(targetName), direction);
		}

		public void ShowArrow(GameObject target, ArrowDirection direction)
		{
			arrow.container = target;
			arrow.side = (UIAnchor.Side)Enum.Parse(typeof(UIAnchor.Side), direction.ToString());
			arrow.gameObject.SetActiveRecursively(true);
		}

		public void HideArrow()
		{
			arrow.gameObject.SetActiveRecursively(false);
		}
	}
}
