/*
 * Raises windowResizeEvent whenever this UI element's rect changes size. The static instance
 * refers to the most recently awakened WindowChange.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WindowChange : UIBehaviour {
    public static WindowChange instance;

    protected override void Awake() {
        instance = this;
        base.Awake();
    }

    public OnWindowResize windowResizeEvent;

    protected override void OnRectTransformDimensionsChange() {
        base.OnRectTransformDimensionsChange();
        if (windowResizeEvent != null) {
            windowResizeEvent.Invoke();
        }
    }
}
