/*
 * Moves a panel between anchored heights 0 and 60. A click toggles between the two. A vertical
 * drag nudges the panel 0.1 per move event in the finger's direction, and the end of the drag
 * snaps it to the matching end.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PanelScript : MonoBehaviour {
    private float _lastPos;

    [SerializeField]
    public RectTransform PanelTransform = null;
    private bool top = false;
    private bool bottom = false;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// This starts false, so the first click moves the panel to height 0.
    /// </summary>
    bool isOpen = false;

    public void Click(BaseEventData data) {
        isOpen = !isOpen;
        if (isOpen) {
            PanelTransform.anchoredPosition3D = new Vector3(0, 0, 0);
        } else {
            PanelTransform.anchoredPosition3D = new Vector3(0, 60, 0);
        }
    }

    public void BeginDrag(BaseEventData data) {
        PointerEventData ped = data as PointerEventData;

        if (ped != null) {
            _lastPos = ped.pressPosition.y;
        }
    }

    public void MoveDrag(BaseEventData data) {
        PointerEventData ped = data as PointerEventData;

        top = false;
        bottom = false;

        if (ped != null) {
            // The offset is measured from the press point, not the previous event, so holding the
            // finger above the press keeps moving the panel up.
            float fingerMove = ped.position.y - _lastPos;


            if (fingerMove > 0f) {
                top = true;
            } else if (fingerMove < 0f) {
                bottom = true;
            }

            if (bottom) {
                float nextPos = PanelTransform.anchoredPosition3D.y - 0.1f;
                if (nextPos < 0) {
                    nextPos = 0;
                }
                PanelTransform.anchoredPosition3D = new Vector3(0, nextPos, 0);
            } else if (top) {
                float nextPos = PanelTransform.anchoredPosition3D.y + 0.1f;
                if (nextPos > 60) {
                    nextPos = 60;
                }
                PanelTransform.anchoredPosition3D = new Vector3(0, nextPos, 0);
            }
        }
    }

    /// <summary>
    /// If a move event saw zero offset, both flags stay false and the panel stays where it stopped.
    /// </summary>
    public void EndDrag(BaseEventData data) {
        if (bottom) {
            PanelTransform.anchoredPosition3D = new Vector3(0, 0, 0);
        } else if (top) {
            PanelTransform.anchoredPosition3D = new Vector3(0, 60, 0);
        }
    }
}
