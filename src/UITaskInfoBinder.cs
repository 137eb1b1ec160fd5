using Jalrinor.Cs;

/// <summary>
/// Shows a task's text, and its icon when an icon widget is named; the star shows whether the
/// task is finished.
/// </summary>
public class UITaskInfoBinder : AbsShooterNormalTask
{
	string txtName;
	string iconName;
	string starName;
	TaskInfo taskInfo;

	public UITaskInfoBinder(string txtName, string iconName, string starName, TaskInfo taskInfo)
	{
		this.txtName = txtName;
		this.iconName = iconName;
		this.starName = starName;
		this.taskInfo = taskInfo;
	}

	public override void OnProccess()
	{
		goPool.FindComponent<UILabel>(txtName).text = taskInfo.text;
		if(iconName != null)
		{
			NGUIRes.SetIcon(iconName, taskInfo.icon);
		}
		goPool.FindComponent<UISprite>(starName).enabled = taskInfo.isFinished;
	}
}
