using System.Collections;
using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// Shows a short message for a moment.
/// </summary>
public class UIToaster : SingletonScript<UIToaster>
{
	public GameObject toast;
	public UILabel label;
	public float time = 2f;

	public void Toast(string text)
	{
		label.text = text;
		toast.SetActiveRecursively(true);
		StartCoroutine(Hide());
	}

	IEnumerator Hide()
	{
		yield return new WaitForSeconds(time);
		toast.SetActiveRecursively(false);
	}
}
