using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// The player camera's current action; its field of view is applied every frame.
/// </summary>
public class CameraAction : SingletonScript<CameraAction>
{
	public class ActionInfo
	{
		public float cameraFov = 60;
		public float enterTime;
	}

	public Camera playerCamera;
	public ActionInfo currentAction = new ActionInfo();

	void Update()
	{
		playerCamera.fieldOfView = currentAction.cameraFov;
	}
}
