using System.Collections;
using Jalrinor.Cs;
using Jalrinor.Tasks;
using Jalrinor.UI;

/// <summary>
/// Base of the states that own one panel: by default the panel is shown in Usurp and hidden in
/// Usurped.
/// </summary>
public abstract class AbsShooterPanelCoroutineUIState : AbsUIState
{
	public abstract string GoName();

	public virtual void Submit(Jalrinor.Tasks.ITask task)
	{
		TaskManager.Instance.Submit(task);
	}

	protected void ShowPanel(bool show)
	{
		GameObjectPool.Instance.Find(GoName()).SetActiveRecursively(show);
	}

	public override IEnumerator Usurp(AbsUIState state, params object[] messages)
	{
		ShowPanel(true);
		yield break;
	}

	public override IEnumerator Usurped(AbsUIState state, params object[] messages)
	{
		ShowPanel(false);
		yield break;
	}
}
