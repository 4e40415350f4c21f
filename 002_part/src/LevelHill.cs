/*
 * Runs a hill level under bombardment. Start places three soldiers and records the camera's start
 * position, which serves both as the reference for the player's movement and as the centre for
 * bomb strikes. Update keeps the level sound playing and runs the same periodic checks as the
 * attack level. In those checks, moving the camera more than 60 units from the start position sets
 * _killSniper. A separate countdown drops bombs: the first after 4 to 9 seconds, the rest every 12
 * to 23 seconds. Each bomb plays a warning sound in its last 2 seconds. A bomb within 3 units of
 * the camera, or any bomb once _killSniper is set, pushes the player and kills the sniper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelHill : LevelSettingsBase
{
    private const float DELAY_VERIFY = 6f;
    private float _delayVerify = 5f;
    private float _bombDelay;
    private GameObject explosionPrefab;
    private GameObject _player;
    private bool _isHappend = false;
    RunAnimationScript _scriptSniper1;
    SniperRunScript _scriptSniper2;
    ShotingCroachSoldier _croachSoldier;
    /// <summary>
    /// True while the warning sound for the current bomb is still unplayed; it is reset after each
    /// explosion.
    /// </summary>
    private bool _isFlyBomb = true;
    private AudioSource _audioSource;
    private List<Transform> _enemies = new List<Transform>();
    private List<Transform> forDel = new List<Transform>();

    /// <summary>
    /// Once set, it is never cleared in this class, so it stays in effect for every bomb that
    /// follows.
    /// </summary>
    private bool _killSniper;

    [SerializeField]
    private AudioClip _flyBombAudion;

    public AudioClip FlyBombAudion
    {
        get { return _flyBombAudion; }
        set { _flyBombAudion = value; }
    }

    private int _targetCount;

    protected override void Start()
    {
        base.Start();

        PrepareGui();

        SetRandomEnvironment();

        // Random.Range with integer arguments excludes the upper bound, so the first bomb comes
        // after 4 to 9 seconds.
        _bombDelay = UnityEngine.Random.Range(4, 10);

        _audioSource = transform.GetComponent<AudioSource>();

        // Captured once here; Update measures the camera's distance from this point through the
        // base class's _mainCamera.
        _sniperInitPosition = Camera.main.transform.position;

        _player = GameObject.Find("Player");

        var enemies = GameObject.FindGameObjectsWithTag("EnemySoldier");

        // Bombs land near this fixed start point, not near wherever the camera is when they fall.
        _bombPosition = Camera.main.transform.position;

        for (int i = 0; i < enemies.Length; i++)
        {
            var item = enemies[i];

            if (item.transform.name == "RunSoldier1")
            {
                var currenTrans = item.transform;
                _scriptSniper1 = currenTrans.GetComponent<RunAnimationScript>();
                if (_scriptSniper1 != null)
                    SetRandomSoldierPosition(currenTrans);
            }
            if (item.transform.name == "SniperSoldier1")
            {
                var currenTrans = item.transform;
                _scriptSniper2 = currenTrans.GetComponent<SniperRunScript>();
                if (_scriptSniper2 != null)
                    SetRandomSniperSoldierPosition(currenTrans);
            }
            if (item.transform.name == "ShotingCroachSoldier")
            {
                var currenTrans = item.transform;
                _croachSoldier = currenTrans.GetComponent<ShotingCroachSoldier>();
                if (_croachSoldier != null)
                    SetRandomCroachSoldierPosition(currenTrans);
            }
            _enemies.Add(item.transform);
        }
        // The goal is fixed at 3, whatever number of enemies was found; it is lowered only when an
        // enemy falls away.
        _targetCount = 3;

    }

    protected override void Update()
    {
        base.Update();

        if (!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle && !_isHappend)
        {
            if (_delayVerify > 0)
            {
                // The level's sound is started again only once it has stopped, not every frame.
                if (!_audioSource.isPlaying)
                    _audioSource.Play();

                _delayVerify -= Time.deltaTime;

                if (_delayVerify <= 0)
                {
                    _delayVerify = DELAY_VERIFY;

                    // Same precedence as in the attack level: either runner that stopped running
                    // while still animating fails the level.
                    if (!_scriptSniper1.StopAnimation && _scriptSniper1.StopRun || !_scriptSniper2.StopAnimation && _scriptSniper2.StopRun)
                    {
                        _isHappend = true;

                        Level.AlternateFailedLevelResult = LocalizationManager.Instance.LocalizationCollection.String96;

                        Level.IsLevelTimeExpired = true;

                        Level.StopSniper(false);

                        _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                    }

                    // Example: moving from (0, 10, 0) to (0, 10, 61) is 61 units, more than 60, so
                    // the next bomb is aimed at the camera.
                    if (Vector3.Magnitude(this._sniperInitPosition - this._mainCamera.transform.position) > 60f)
                        _killSniper = true;

                    if (Level.IsBigShot || Level.IsSilencerShot)
                    {
                        Level.IsBigShot = false;
                        Level.IsSilencerShot = false;
                    }

                    forDel.Clear();
                    for (int i = 0; i < _enemies.Count; i++)
                    {
                        Transform tr = _enemies[i];

                        // An enemy below y = -100 with no TargetsInfo entry is deactivated and
                        // lowers the goal by one.
                        if (!Level.TargetsInfo.ContainsKey(tr.GetInstanceID()) && tr.position.y < -100)
                            forDel.Add(tr);
                    }

                    for (int i = 0; i < forDel.Count; i++)
                    {
                        Transform tr = forDel[i];
                        if (_enemies.Contains(tr))
                        {
                            tr.gameObject.SetActive(false);
                            _targetCount--;
                            _enemies.Remove(tr);
                        }
                    }

                    int deadCount = 0;
                    foreach (var item in Level.TargetsInfo)
                    {
                        if (item.Value.IsDead)
                            deadCount++;
                    }

                    if (deadCount == _targetCount)
                    {
                        _isHappend = true;

                        Level.StopSniper(false);

                        _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                    }
                }
            }

            // _bombDelay is reset to a positive value right after each explosion, so this block
            // runs every frame. Once _killSniper is set, the explosion therefore happens on the
            // next frame.
            if (_bombDelay > 0)
            {
                _bombDelay -= Time.deltaTime;

                // The warning sound plays once, when 2 seconds or less remain. If a long frame
                // carries the timer from above 2 straight below zero, the sound is skipped for
                // that bomb.
                if (_isFlyBomb && _bombDelay >= 0 && _bombDelay <= 2)
                {
                    _isFlyBomb = false;
                    _audioSource.PlayOneShot(FlyBombAudion);
                }

                if (_bombDelay <= 0 || _killSniper)
                {
                    _isFlyBomb = true;

                    // The explosion is rotated so that its up axis points along the camera's view.
                    var quaterion = Quaternion.FromToRotation(Vector3.up, this._mainCamera.transform.forward);
                    // The prefab is loaded from Resources the first time a bomb falls and cached
                    // in the field for later bombs.
                    if (explosionPrefab == null)
                        explosionPrefab = Resources.Load("Prefabs/Effects/Eplosion") as GameObject;


                    // Integer ranges give offsets of 0 to 34 on x and z, always in the positive
                    // direction, with y lowered by 1. For example, centre (10, 5, 20) with rolls 7
                    // and 30 gives (17, 4, 50).
                    var explosionPosition = _bombPosition + new Vector3(UnityEngine.Random.Range(0, 35), -1, UnityEngine.Random.Range(0, 35));

                    // A killing bomb is placed 1 unit in front of the camera, which guarantees the
                    // distance test below passes.
                    if (_killSniper)
                        explosionPosition = this._mainCamera.transform.position + this._mainCamera.transform.forward * 1;

                    Instantiate(explosionPrefab, explosionPosition, quaterion);

                    var exrDistance = this._mainCamera.transform.position - explosionPosition;

                    // Example: camera at (17, 4, 52) and explosion at (17, 4, 50) are 2 units
                    // apart, under 3, so the player is pushed by (0, 0, 2), which is 2 units along
                    // the normalized direction away from the blast.
                    if (_killSniper || (this._mainCamera.transform.position - explosionPosition).magnitude < 3f)
                    {
                        exrDistance.Normalize();
                        _player.transform.position = _player.transform.position + exrDistance * 2;

                        Level.IsSniperKilled = true;
                        Level.StopSniper(true);
                    }

                    // The next bomb comes 12 to 23 seconds later, and the warning cycle restarts
                    // because _isFlyBomb was set back to true.
                    _bombDelay = UnityEngine.Random.Range(12, 24);
                }
            }
        }
    }
}
