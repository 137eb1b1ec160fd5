using System.Collections.Generic;
using UnityEngine;

namespace Jalrinor.UI
{
	/// <summary>
	/// Fills a fixed set of row views from a list of items, one item a view.
	/// </summary>
	public abstract class AbsListAdapter<T> : MonoBehaviour where T : class
	{
		public List<GameObject> views = new List<GameObject>();
		private List<T> items = new List<T>();

		public List<T> Items
		{
			get { return items; }
			set { items = value; }
		}

		/// <summary>
		/// Null past the end of the items.
		/// </summary>
		public T GetItem(int index)
		{
			return index < items.Count ? items[index] : null;
		}

		public virtual void Reset()
		{
			for(int i = 0; i < views.Count; i++)
			{
				ResetView(i, views[i]);
			}
		}

		public abstract void ResetView(int index, GameObject view);

		/// <summary>
		/// The component on the child at a path of names below the view.
		/// </summary>
		public C GetChild<C>(GameObject view, string path) where C : class
		{
			return view.transform.Find(path).GetComponent<C>();
		}

		/// <summary>
		/// The component on the first child with that name anywhere below the view.
		/// </summary>
		public C GetViewComponent<C>(GameObject view, string childName) where C : class
		{
			foreach(Transform child in view.transform)
			{
				if(child.name == childName)
				{
					return child.GetComponent<C>();
				}
				C found = GetViewComponent<C>(child.gameObject, childName);
				if(found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
