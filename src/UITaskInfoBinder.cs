using Jalrinor.Cs;

/// <summary>
/// Shows a task's text; the star shows whether the task is finished.
/// </summary>
public class UITaskInfoBinder : AbsShooterNormalTask
{
	string txtName;
	string starName;
	TaskInfo taskInfo;

	public UITaskInfoBinder(string txtName, string iconName, string starName, TaskInfo taskInfo)
	{
		this.txtName = txtName;
		this.starName = starName;
		this.taskInfo = taskInfo;
	}

	public override void OnProccess()
	{
		goPool.FindComponent<UILabel>(txtName).text = taskInfo.text;
		goPool.FindComponent<UISprite>(starName).enabled = taskInfo.isFinished;
	}
}
