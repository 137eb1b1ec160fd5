using System.Collections;

namespace Jalrinor.UI
{
	/// <summary>
	/// One screen state of a UI manager: Usurp runs when it takes over from another state and
	/// Usurped when another takes over from it.
	/// </summary>
	public abstract class AbsUIState
	{
		private AbsUIState fromState;
		/// <summary>
		/// While false, the manager ignores moves away from this state.
		/// </summary>
		public bool IsAvailable;

		public abstract string Key();

		/// <summary>
		/// The state a move back goes to; by default the one this state was entered from.
		/// </summary>
		public virtual AbsUIState LastState
		{
			get { return fromState; }
		}

		public virtual void Reset(AbsUIState fromState, params object[] messages)
		{
			this.fromState = fromState;
		}

		public abstract IEnumerator Usurp(AbsUIState state, params object[] messages);

		public abstract IEnumerator Usurped(AbsUIState state, params object[] messages);
	}
}
