using UnityEngine;

/// <summary>
/// The player's controller: a drag turns the player's camera to aim.
/// </summary>
public class PlayerController : AbsCombatantController
{
	public Transform cameraTransform;
	public Vector2 dragScale = new Vector2(0.1f, 0.1f);

	public override void OnDrag(GameObject go, Vector2 delta)
	{
		Vector3 euler = cameraTransform.localEulerAngles;
		euler.y += delta.x * dragScale.x;
		euler.x -= delta.y * dragScale.y;
		cameraTransform.localEulerAngles = euler;
	}
}
