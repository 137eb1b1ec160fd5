using UnityEngine;

namespace Jalrinor.Cs
{
	/// <summary>
	/// Finds the scene's objects by name, active or not; the newest of several namesakes wins.
	/// </summary>
	public class GameObjectPool : Singleton<GameObjectPool>
	{
		public GameObject Find(string name)
		{
			Object[] all = UnityEngine.Resources.FindObjectsOfTypeAll(typeof(GameObject));
			for(int i = all.Length - 1; i >= 0; i--)
			{
				if(all[i].name == name)
				{
					return (GameObject)all[i];
				}
			}
			return null;
		}

		public T FindComponent<T>(string name) where T : class
		{
			GameObject go = Find(name);
			return go != null ? go.GetComponent<T>() : null;
		}
	}
}
