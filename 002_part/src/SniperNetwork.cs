using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The player's side of a network game: his shots, stance and exit go to the other players, and
/// his death comes back from them.
/// </summary>
public class SniperNetwork : NetworkBehaviour, IGetShotting
{
    /// <summary>
    /// The sound of this player's shot as the other players hear it.
    /// </summary>
    [SerializeField]
    public AudioClip ShotClip;

    private Vector3 _lastPosition;

    /// <summary>
    /// Every copy of a player is the other player's, shown by its NetowkEnemy, until it turns out
    /// to be this client's own.
    /// </summary>
    public override void OnStartClient()
    {
        GetComponent<FirstPersonSniper>().IsProxy = true;
        _lastPosition = transform.position;
    }

    /// <summary>
    /// This client's own sniper: his view and controls come on, his body goes, and the sniper is
    /// set up as in a single player level, his rifle loaded with the level's cartridges.
    /// </summary>
    public override void OnStartLocalPlayer()
    {
        var sniper = GetComponent<FirstPersonSniper>();
        sniper.IsProxy = false;
        tag = "Player";
        transform.Find("FPSCommonComponents").gameObject.SetActive(true);
        transform.Find("HUD").gameObject.SetActive(true);
        transform.Find("Body").gameObject.SetActive(false);
        sniper.StartAwake();
        LevelSettingsBase.DistributeCartridgies(Level.CartridgeOnLevel);
    }

    /// <summary>
    /// The other player's copy walks while he moves and aims where he looks.
    /// </summary>
    private void Update()
    {
        if (isLocalPlayer)
            return;
        var enemy = GetComponent<NetowkEnemy>();
        if (transform.position != _lastPosition)
        {
            _lastPosition = transform.position;
            enemy.Move(true);
        }
        enemy.AimVertical(-Mathf.DeltaAngle(0f, transform.GetChild(0).localEulerAngles.x));
    }

    public void Exit()
    {
        MultiplayerManager.s_Singleton.StopHost();
    }

    public void Shot(Vector3 bulletStartPosition, Vector3 bulletShotDirection)
    {
        CmdShot();
    }

    public void ChangeMode(SniperState walkMode)
    {
        CmdChangeMode(walkMode == SniperState.Crouch);
    }

    /// <summary>
    /// Called on every sniper when a NetowkEnemy dies; only this client's own one tells the
    /// others.
    /// </summary>
    public void KillSniper()
    {
        if (isLocalPlayer)
            CmdKillSniper();
    }

    [Command]
    private void CmdShot()
    {
        RpcShot();
    }

    [ClientRpc]
    private void RpcShot()
    {
        if (!isLocalPlayer)
            GetComponent<NetowkEnemy>().SetFire(true, ShotClip);
    }

    [Command]
    private void CmdChangeMode(bool isCroach)
    {
        RpcChangeMode(isCroach);
    }

    [ClientRpc]
    private void RpcChangeMode(bool isCroach)
    {
        if (!isLocalPlayer)
            GetComponent<NetowkEnemy>().Croach(isCroach);
    }

    [Command]
    private void CmdKillSniper()
    {
        RpcKillSniper();
    }

    /// <summary>
    /// On the other players' clients this sniper has killed their own one.
    /// </summary>
    [ClientRpc]
    private void RpcKillSniper()
    {
        if (isLocalPlayer)
            return;
        Level.IsSniperKilled = true;
        Level.StopSniper(true);
    }
}
