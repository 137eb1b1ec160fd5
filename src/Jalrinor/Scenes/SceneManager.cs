using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Jalrinor.Cs;

namespace Jalrinor.Scenes
{
	public interface ISceneListener
	{
		void OnStartLoading();

		void OnProgressLoading(float progress);

		void OnStopLoading();
	}

	/// <summary>
	/// Keeps each scene's parameters and loads a scene through a loading scene.
	/// </summary>
	public class SceneManager : Singleton<SceneManager>
	{
		private Dictionary<string, object> sceneParams = new Dictionary<string, object>();

		public void SetSceneParam(string sceneName, object param)
		{
			sceneParams[sceneName] = param;
		}

		public object GetSceneParam(string sceneName)
		{
			object param;
			return sceneParams.TryGetValue(sceneName, out param) ? param : null;
		}

		/// <summary>
		/// Shows the loading scene, then loads the target scene; the runner must outlive both.
		/// </summary>
		public void LoadLevelAsync(string loadingScene, string targetScene, MonoBehaviour runner, ISceneListener listener)
		{
			runner.StartCoroutine(Load(loadingScene, targetScene, listener));
		}

		IEnumerator Load(string loadingScene, string targetScene, ISceneListener listener)
		{
			listener.OnStartLoading();
			yield return Application.LoadLevelAsync(loadingScene);
			AsyncOperation operation = Application.LoadLevelAsync(targetScene);
			while(!operation.isDone)
			{
				listener.OnProgressLoading(operation.progress);
				yield return null;
			}
			listener.OnProgressLoading(1);
			listener.OnStopLoading();
		}
	}
}
