using UnityEngine;

namespace Jalrinor.Tutorials
{
	public abstract class AbsTutorialManager : MonoBehaviour
	{
		public AbsTutorial currentTutorial;

		/// <summary>
		/// Builds the chain of steps to run.
		/// </summary>
		public virtual void Init()
		{
		}
	}

	/// <summary>
	/// One step of a tutorial chain; ending it starts the next one.
	/// </summary>
	public abstract class AbsTutorial
	{
		public AbsTutorialManager tutorialManager;
		public AbsTutorial nextTutorial;
		private bool isDone;

		public virtual bool IsDone
		{
			get { return isDone; }
			set { isDone = value; }
		}

		public abstract void StartTutorial();

		public abstract void EndTutorial();

		public abstract void OnStart();

		public abstract void OnEnd();
	}
}
