/*
 * Hands out pooled bullets and cartridge cases from the queues that ShotInit fills, and loads
 * binocular reticle textures for the current binocular type. A pooled object is taken from the
 * front of its queue and put back at the end, so the pool cycles round-robin.
 */
using System; using UnityEngine;

public static class RifleComonentsFactory
{
    public static GameObject GetSteelBullet(ShotInit shotInit, bool isSetAudio) {
        // Dequeuing and re-enqueuing at once recycles the pool in order. With 8 pooled bullets,
        // the ninth call returns the first bullet again, even if it is still in flight. An empty
        // queue makes Dequeue throw.
        var bullet = shotInit._bullets.Dequeue();
        bullet.SetActive(true);
        if (isSetAudio) {
            // Audio is only switched on here, never off. A false argument leaves the bullet's
            // previous audio state unchanged.
            bullet.GetComponent<BulletAudio>().SetAudio(isSetAudio);
        }
        shotInit._bullets.Enqueue(bullet);
        return bullet;
    }

    public static GameObject GetCartridgeСase(GameObject zatvor, ShotInit shotInit) {
        var cartrige = shotInit._cartridges.Dequeue();
        cartrige.SetActive(true);
        cartrige.transform.position = zatvor.transform.position;
        shotInit._cartridges.Enqueue(cartrige);

        var currentCamera = Camera.main;
        // Camera.main depends on the MainCamera tag. The tag lookup is a second attempt to find
        // the camera object when it returns null.
        if (currentCamera == null) {
            var mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
            if (mainCamera != null) {
                currentCamera = mainCamera.GetComponent<Camera>();
            }
        }

        var axis = Vector3.Cross(currentCamera.transform.forward, Vector3.up);
        var angle = Vector3.Dot(currentCamera.transform.forward, Vector3.up);

        // The rotation turns by the angle between the camera's forward and world up, about the
        // axis perpendicular to both. A level camera gives a dot of 0, and acos(0) gives 90
        // degrees.
        cartrige.transform.rotation = Quaternion.AngleAxis(Mathf.Acos(angle) * Mathf.Rad2Deg, axis);
        return cartrige;
    }

    public static Texture2D GetRecticleBinocularis() {
        // The 7x type and the default share one reticle, and both 8x types share another. Each
        // call loads through Resources.Load.
        switch (WeaponState.CurrentBinocularisType) {
            case BinocularisEnum.x7:
                return Resources.Load<Texture2D>("Binocularis/7xReticle");
            case BinocularisEnum.x8_RangeDetector:
                return Resources.Load<Texture2D>("Binocularis/8xReticle");
            case BinocularisEnum.x8_SpeedDetector:
                return Resources.Load<Texture2D>("Binocularis/8xReticle");
            default:
                return Resources.Load<Texture2D>("Binocularis/7xReticle");
        }
    }

    public static Texture2D GetRecticleLigthBinocularis()
    {
        // This switch maps to the same textures as GetRecticleBinocularis.
        switch (WeaponState.CurrentBinocularisType)
        {
            case BinocularisEnum.x7:
                return Resources.Load<Texture2D>("Binocularis/7xReticle");
            case BinocularisEnum.x8_RangeDetector:
                return Resources.Load<Texture2D>("Binocularis/8xReticle");
            case BinocularisEnum.x8_SpeedDetector:
                return Resources.Load<Texture2D>("Binocularis/8xReticle");
            default:
                return Resources.Load<Texture2D>("Binocularis/7xReticle");
        }
    }
}
