using UnityEngine;

namespace Jalrinor.Resources
{
	/// <summary>
	/// Loads the prefab at path when it starts and keeps the copy as its child.
	/// </summary>
	public class GameObjectLoader : MonoBehaviour
	{
		public string path;
		public GameObject instance;

		void Start()
		{
			instance = (GameObject)Instantiate(UnityEngine.Resources.Load(path));
			instance.transform.parent = transform;
		}
	}
}
