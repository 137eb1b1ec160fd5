using Jalrinor.Cs;
using UnityEngine;

namespace Jalrinor.UI
{
	public enum UIAction
	{
		Click,
	}

	/// <summary>
	/// Offers every touched widget's event to the handlers, newest first, until one takes it.
	/// </summary>
	public class UIActionHandler : Singleton<UIActionHandler>
	{
		public delegate bool ActionHandler(UIAction uiAction, string actionValue, UIEvent uiEvent);

		public event ActionHandler onHandleAction;

		public bool HandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
		{
			if(onHandleAction != null)
			{
				System.Delegate[] handlers = onHandleAction.GetInvocationList();
				for(int i = handlers.Length - 1; i >= 0; i--)
				{
					if(((ActionHandler)handlers[i])(uiAction, actionValue, uiEvent))
					{
						return true;
					}
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Sits on a touchable widget and hands its clicks to the UIActionHandler.
	/// </summary>
	public class UIEvent : MonoBehaviour
	{
		public UIAction action = UIAction.Click;
		public string actionValue;

		void OnClick()
		{
			UIActionHandler.Instance.HandleAction(action, actionValue, this);
		}
	}
}
