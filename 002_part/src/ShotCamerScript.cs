/*
 * Places this camera's viewport in the bottom-left corner of the screen, a quarter of the screen
 * tall, with its pixel shape fixed.
 */
using UnityEngine;

public class ShotCamerScript : MonoBehaviour {

    // Use this for initialization
    void Start() {
        float width = Screen.width;
        float height = Screen.height;

        float aspectRatio = width / height;

        Camera myCamera = this.GetComponent<Camera>();
        Rect newRect = myCamera.rect;
        // At 1920x1080 this gives about 0.22, or roughly 422 by 270 pixels.
        newRect.width = 0.390625f / aspectRatio;
        newRect.height = 0.25f;
        newRect.x = 0;
        newRect.y = 0;

        myCamera.rect = newRect;
    }

    // Update is called once per frame
    void Update() {

    }
}
