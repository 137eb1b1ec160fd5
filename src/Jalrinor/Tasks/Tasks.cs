using System;
using System.Collections;
using UnityEngine;
using Jalrinor.Cs;

namespace Jalrinor.Tasks
{
	public interface ITask
	{
		void Execute();
	}

	/// <summary>
	/// A task that runs at once when submitted.
	/// </summary>
	public abstract class AbsNormalTask : ITask
	{
		public void Execute()
		{
			OnProccess();
		}

		public abstract void OnProccess();
	}

	/// <summary>
	/// A task that runs as a coroutine on the Handler.
	/// </summary>
	public abstract class AbsCoroutineTask : ITask
	{
		public void Execute()
		{
			SingletonScript<Handler>.Instance.StartCoroutine(OnProccess());
		}

		public abstract IEnumerator OnProccess();
	}

	public class TaskManager : Singleton<TaskManager>
	{
		public void Submit(ITask task)
		{
			task.Execute();
		}
	}

	/// <summary>
	/// Kept across scene loads; hosts the tasks' and scene loads' coroutines and delayed calls.
	/// </summary>
	public class Handler : SingletonScript<Handler>
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Calls back after that many seconds of game time.
		/// </summary>
		public void HandleDelay(Action<object> callback, float seconds)
		{
			StartCoroutine(Delay(callback, seconds));
		}

		IEnumerator Delay(Action<object> callback, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			callback(null);
		}
	}
}
