using UnityEngine;

namespace Jalrinor.Cs
{
	/// <summary>
	/// One plain instance of T, made on first use.
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}

	/// <summary>
	/// The scene's component of type T; when the scene has none, a GameObject is made for it.
	/// </summary>
	public class SingletonScript<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if(instance == null)
				{
					instance = (T)FindObjectOfType(typeof(T));
					if(instance == null)
					{
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return instance;
			}
		}
	}
}
