/*
 * Crouching variant of the standing shooter: it starts in CrouchAim, and each burst plays
 * CrouchFire with 6–8 shots for defenders and 3–5 otherwise, spaced 1/fireRate apart.
 */
using System;
using UnityEngine;

public class ShotingCroachSoldier : ShotingStandingScript {

    public ShotingCroachSoldier() : base()
    {
        _aimAnimationName = "CrouchAim";
    }

    protected override void StartShot()
    {
        this.shootDelay = 1f / this.fireRate;
        this.lastShootTime = Time.time + this.shootDelay;
        base.GetComponent<Animation>().CrossFade("CrouchFire");
        this._shootShotRounds = (IsDefenderShot ? UnityEngine.Random.Range(6, 9) : UnityEngine.Random.Range(3, 6));
        UpdateDirection();
    }
}
