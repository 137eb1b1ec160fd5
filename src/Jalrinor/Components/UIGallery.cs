using System.Collections.Generic;
using UnityEngine;

namespace Jalrinor.Components
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// The object's component of type T, or null.
		/// </summary>
		public static T Get<T>(this GameObject go) where T : class
		{
			return go.GetComponent<T>();
		}
	}

	public abstract class AbsUIGallery : MonoBehaviour
	{
		public UIAnchor uiAnchor;
	}

	/// <summary>
	/// An item of a gallery; positions and sizes are fractions of the gallery's size.
	/// </summary>
	public abstract class AbsUIGalleryItem : MonoBehaviour
	{
		public abstract void Init(AbsUIGallery uiGallery);

		public abstract void Refresh();

		public abstract Vector2 RelativePosition { get; set; }

		public abstract Vector2 RelativeSize { get; set; }
	}

	/// <summary>
	/// Lays its items out in a row along x, the first at the centre, and moves them as it is
	/// dragged.
	/// </summary>
	public class UIGallery : AbsUIGallery
	{
		public List<AbsUIGalleryItem> items = new List<AbsUIGalleryItem>();
		public float offset;

		void Start()
		{
			for(int i = 0; i < items.Count; i++)
			{
				items[i].Init(this);
			}
			UIEventListener.Get(gameObject).onDrag += OnDrag;
			Layout();
		}

		void OnDrag(GameObject go, Vector2 delta)
		{
			offset += delta.x / Screen.width;
			Layout();
		}

		void Layout()
		{
			float x = offset;
			for(int i = 0; i < items.Count; i++)
			{
				items[i].RelativePosition = new Vector2(x, items[i].RelativePosition.y);
				items[i].Refresh();
				x += items[i].RelativeSize.x;
			}
		}
	}
}
