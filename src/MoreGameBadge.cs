/*
 * Shows the badge sprite only while the context flag setting_moregames is true, reading it in
 * Awake and then following its changes through a key-value listener that OnDestroy removes.
 */
using UnityEngine;
using Jalrinor.Cs;

public class MoreGameBadge : MonoBehaviour {
    public UISprite us;
    void Awake() {
        us.enabled = GameContext.Instance.setting_moregames;

        GameContext.Instance.RegisterKvListener<bool>("setting_moregames", OnChange);
    }

    void OnDestroy() {
        GameContext.Instance.UnregisterKvListener<bool>("setting_moregames", OnChange);
    }

    void OnChange(string key, bool oldValue, bool newValue, params object[] messages) {
        us.enabled = newValue;
    }
}
