/*
 * Replaces SkopeCamera with an empty method, so OnOf skips the scope display and camera switching.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class OnAimMeteo : OnAim
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void SkopeCamera()
    {
    }
}
