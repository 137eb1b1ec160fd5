// Replacement for UniRx's MainThreadDispatcher: work posted from any thread runs on the main
// thread at the engine stand-in's next frame.
using System;
using UnityEngine;

namespace UniRx
{
	public static class MainThreadDispatcher
	{
		public static void Post(Action action)
		{
			Engine.mainThread.Enqueue(action);
		}
	}
}
