/*
 * Shows the badge sprite only while the context flag newquest is true, following its changes
 * through a key-value listener that OnDestroy removes.
 */
using UnityEngine;
using Jalrinor.Cs;

public class NewQuestBadge : MonoBehaviour {
    public UISprite us;
    void Awake() {
        us.enabled = GameContext.Instance.newquest;

        GameContext.Instance.RegisterKvListener<bool>("newquest", OnChange);
    }

    void OnDestroy() {
        GameContext.Instance.UnregisterKvListener<bool>("newquest", OnChange);
    }

    void OnChange(string key, bool oldValue, bool newValue, params object[] messages) {
        us.enabled = newValue;
    }
}
