using UnityEngine;

/// <summary>
/// A widget's click with the object it stands for.
/// </summary>
public class NGUIClick : MonoBehaviour
{
	public delegate void ClickDelegate(GameObject go, object obj);

	public object obj;
	public ClickDelegate onClick;

	void OnClick()
	{
		if(onClick != null)
		{
			onClick(gameObject, obj);
		}
	}

	public void ClearListener()
	{
		onClick = null;
	}
}
