/*
 * Keeps an optional AudioSource disabled from Start until SetAudio turns it on; a null source is
 * ignored.
 */
using UnityEngine;

public class BulletAudio : MonoBehaviour {
    public AudioSource Audio;

    private void Start() {
        SetAudio(false);
    }

    public void SetAudio(bool val) {
        if (Audio != null) {
            Audio.enabled = val;
        }
    }

    private void Update() {
        
    }
}
