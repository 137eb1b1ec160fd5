/*
 * Rotates a target transform when its UI widget is dragged, and can also spin it on its own while
 * the widget is not pressed.
 */
using UnityEngine;

public class NGUIDrag3D : MonoBehaviour {
	public Vector2 rotateSpeed = new Vector2(20f, 20f);
	public Vector2 dragScale;
	public Transform target;
	public UIWidget uiWidget;
	public bool autoRotate = false;
	private bool dragging;
	
	// Use this for initialization
	void Start () {
		if(uiWidget == null) {
			uiWidget = GetComponent<UIWidget>();
		}
		UIEventListener.Get(uiWidget.gameObject).onDrag += OnWidgetDrag;
		UIEventListener.Get(uiWidget.gameObject).onPress += OnWidgetPress;
	}
	
	// Update is called once per frame
	void Update () {
		if(autoRotate && !dragging) {
			// Auto-rotation sends a per-frame delta through the drag handler, so it is scaled by
			// dragScale like a real drag; pressing the widget pauses it.
			OnWidgetDrag(null, new Vector2(rotateSpeed.x*Time.deltaTime, rotateSpeed.y*Time.deltaTime)); 
		}
	}
	
	private void OnWidgetDrag(GameObject go, Vector2 delta) {
		if(target != null && enabled) {
			delta.Scale(dragScale);
			Vector3 euler = target.localEulerAngles;
			// Horizontal movement turns about the local y axis and vertical movement about x.
			euler.y -= delta.x;
			euler.x -= delta.y;
			target.localEulerAngles = euler;
		}
	}
	
	private void OnWidgetPress(GameObject go, bool isPressed) {
		dragging = isPressed;
	}
}
