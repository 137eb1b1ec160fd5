/*
 * Forwards drags on this object to the game's input controller, and does nothing while GameManager
 * has none.
 */
using UnityEngine;
using Jalrinor.Components;
using Jalrinor.Cs;

public class PlayerDrag : MonoBehaviour {
	// Use this for initialization
	void Start () {
		UIEventListener.Get(this.gameObject).onDrag += onDrag;
	}
	
	private void onDrag(GameObject go, Vector2 delta) {
		if(GameManager.Instance.inputController != null) {
			GameManager.Instance.inputController.OnDrag(go, delta);
		}
	}
}
