/*
 * Scales a gallery item's icon by its horizontal distance from the gallery's centre, using the
 * UIAnchor's relative offset as position and a UIStretch's captured size as the base. Awake
 * captures the base size, Init points the anchor at the gallery's camera and container, and
 * Refresh applies scale = 1 - |x|.
 */
using UnityEngine;
using Jalrinor.Components;

public class MissionInfoGalleryItem : AbsUIGalleryItem {
    public class UIStretchScale {
        public Vector2 origSize;
        public UIStretch uiStretch;
        /// <summary>
        /// Scales from origSize on every call, so repeated calls do not compound.
        /// </summary>
        public void Scale(float scale) {
            uiStretch.relativeSize = origSize * scale;
        }
    }

    protected float scale;
    public GameObject icon;

    public UIStretchScale iconScale;
    public UIAnchor iconAnchor;

    virtual public void Awake() {
        if (icon == null) {
            icon = gameObject;
        }
        iconScale = new UIStretchScale();
        iconScale.uiStretch = icon.Get<UIStretch>();
        iconScale.origSize = iconScale.uiStretch.relativeSize;
    }

    public override void Init(AbsUIGallery uiGallery) {
        iconAnchor = icon.Get<UIAnchor>();
        iconAnchor.uiCamera = uiGallery.uiAnchor.uiCamera;
        iconAnchor.container = uiGallery.gameObject;
    }
    public override void Refresh() {
        // For example x = 0.25 gives 0.75 of the original size, and x = 0 gives full size.
        scale = 1f - Mathf.Abs(RelativePosition.x) * 1f;
        iconScale.Scale(scale);
    }

    public override Vector2 RelativePosition {
        get {
            return iconAnchor != null ? iconAnchor.relativeOffset : Vector2.zero;
        }
        set {
            if (iconAnchor != null) {
                iconAnchor.relativeOffset = value;
            }
        }
    }

    /// <summary>
    /// Setting RelativeSize changes the base that later Refresh calls scale from.
    /// </summary>
    public override Vector2 RelativeSize {
        get {
            return iconScale != null ? iconScale.origSize : Vector2.zero;
        }
        set {
            if (iconScale != null) {
                iconScale.origSize = value;
            }
        }
    }
}
