using System;
using System.Threading;
using UnityEngine;
using UniRx;
using Jalrinor.Cs;

namespace Jalrinor.Utility
{
	/// <summary>
	/// Runs work on a worker thread and hands its result back on the main thread.
	/// </summary>
	public class ThreadHandler : SingletonScript<ThreadHandler>
	{
		public void Run(Action work)
		{
			Run(() =>
			{
				work();
				return 0;
			}, null);
		}

		public void Run(Func<int> work)
		{
			Run(work, null);
		}

		public void Run(Func<int> work, Action<int> done)
		{
			ThreadPool.QueueUserWorkItem((state) =>
			{
				try
				{
					int result = work();
					if(done != null)
					{
						MainThreadDispatcher.Post(() => done(result));
					}
				}
				catch(Exception e)
				{
					Debug.Log(e);
				}
			});
		}
	}
}
