using System.Collections;
using UnityEngine;

/// <summary>
/// Blurs the player's view for a short while.
/// </summary>
public class BlurEffectWrapper : MonoBehaviour
{
	public UIWidget blur;
	public float time = 0.3f;

	public void Begin()
	{
		blur.enabled = true;
		StartCoroutine(End());
	}

	IEnumerator End()
	{
		yield return new WaitForSeconds(time);
		blur.enabled = false;
	}
}
