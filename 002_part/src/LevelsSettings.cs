/*
 * Chooses a random enemy layout and decides on a timer whether the kept enemies fire on the
 * player. While they fire, it also drops bombs near the camera. Start picks one of six layouts,
 * hides the named soldiers, gives some walking soldiers a random panic-or-run setting, and caches
 * the Player object and its AudioSource. Update first runs the bomb countdown, then at each
 * _delayVerify expiry counts kills, consumes shot flags and computes a fire state. Starting fire
 * arms the bomb timer and whistle, and stopping fire lets a pending countdown lapse without a
 * blast.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelsSettings : LevelSettingsBase
{
    /// <summary>
    /// Enemies kept active by Start; nothing changes this list afterwards.
    /// </summary>
    private List<Transform> _enemies = new List<Transform>();

    [SerializeField] private float _croachDetectFire = 500;
    public float WalkDetectFire
    {
        get { return _walkDetectFire; }
        set { _walkDetectFire = value; }
    }
    public float CroachDetectFire
    {
        get { return _croachDetectFire; }
        set { _croachDetectFire = value; }
    }
    /// <summary>
    /// Walk-mode detection radius; both follow-up shot checks also use it regardless of stance.
    /// </summary>
    [SerializeField] private float _walkDetectFire = 600;
    /// <summary>
    /// While enemies fire, they keep firing as long as at least one unhit enemy is no farther than
    /// this distance.
    /// </summary>
    [SerializeField] private float _offerDistance = 800;

    public float OfferDistance
    {
        get { return _offerDistance; }
        set { _offerDistance = value; }
    }
    private float _delayVerify = 0;
    private Transform _targetTransform;
    /// <summary>
    /// Loaded on the first explosion and reused for every later one.
    /// </summary>
    private GameObject explosionPrefab;

    /// <summary>
    /// Found by name in Start. A close blast moves this object, and its AudioSource plays the
    /// whistle.
    /// </summary>
    private GameObject _player;
    /// <summary>
    /// Seconds until the next bomb. It stays 0 until fire first starts, then is set to a whole
    /// number from 4 to 9 at each fire start and after each blast.
    /// </summary>
    private float _bombDelay;
    private int _targetCount;
    private bool _isHappend;
    [SerializeField] private AudioClip _flyBombAudion;

    public AudioClip FlyBombAudion
    {
        get { return _flyBombAudion; }
        set { _flyBombAudion = value; }
    }

    public bool IsFire { get; set; }

    private bool _isAfterDelayShot;
    private bool _isAfterDelaySilenceShot;
    private AudioSource _audioSource;
    private List<string> _killedNames = new List<string>();

    protected override void Start()
    {
        base.Start();
        PrepareGui();
        SetRandomEnvironment();

        // Integer from 0 to 5, selecting one of the layouts below.
        int key = Random.Range(0, 6);

        _player = GameObject.Find("Player");
        _audioSource = _player.transform.GetComponent<AudioSource>();

        GameObject[] instances = GameObject.FindGameObjectsWithTag("EnemySoldier");

        List<GameObject> inActiveEnemies = new List<GameObject>();
        for (int i = 0; i < instances.Length; i++)
        {
            GameObject instance = instances[i];
            // Each case hides the listed soldiers. In cases 1, 2 and 4, the named walking soldiers
            // also get a random panic-or-run setting, and this is applied whether or not that
            // soldier was hidden.
            switch (key)
            {
                case 0:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                            instance.name == "WalkEnemySoldier2" ||
                            instance.name == "WalkEnemySoldier3" ||
                            instance.name == "EnemySoldier3")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 1:
                    {
                        if (instance.name == "EnemySoldier" ||
                                      instance.name == "EnemySoldier1" ||
                                      instance.name == "EnemySoldier2" ||
                                      instance.name == "WalkEnemySoldier3")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        if (instance.name == "WalkEnemySoldier3")
                            EnablePanic(instance);
                        break;
                    }
                case 2:
                    {
                        if (instance.name == "EnemySoldier" ||
                                      instance.name == "EnemySoldier1" ||
                                      instance.name == "EnemySoldier2" ||
                                      instance.name == "WalkEnemySoldier2")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        if (instance.name == "WalkEnemySoldier3")
                            EnablePanic(instance);
                        break;
                    }
                case 3:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                                      instance.name == "WalkEnemySoldier2" ||
                                      instance.name == "WalkEnemySoldier3" ||
                                      instance.name == "EnemySoldier1" ||
                                      instance.name == "EnemySoldier2")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 4:
                    {
                        if (instance.name == "EnemySoldier" ||
                                                              instance.name == "EnemySoldier1" ||
                                                              instance.name == "EnemySoldier2" ||
                                                              instance.name == "EnemySoldier3")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        if (instance.name == "WalkEnemySoldier2" || instance.name == "WalkEnemySoldier3")
                            EnablePanic(instance);
                        break;
                    }
                case 5:
                case 6:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                                      instance.name == "WalkEnemySoldier2" ||
                                      instance.name == "WalkEnemySoldier3" ||
                                      instance.name == "EnemySoldier")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
            }

        }
        // The win test compares the dead count with this number; it is 0 if every soldier was
        // hidden.
        _targetCount = _enemies.Count;

        for (int i = 0; i < inActiveEnemies.Count; i++)
            inActiveEnemies[i].SetActive(false);

        _delayVerify = 5f;
        _targetTransform = Camera.main.transform;
    }

    /// <summary>
    /// Random.Range(0, 2) returns 0 or 1, so each soldier gets exactly one of IsAllowPanic or
    /// IsRunToShot set true, each with even odds.
    /// </summary>
    private void EnablePanic(GameObject soldier)
    {
        WalkSoldierAnimation walkSoldier = soldier.GetComponent<WalkSoldierAnimation>();
        if (Random.Range(0, 2) == 0)
        {
            walkSoldier.IsAllowPanic = true;
            walkSoldier.IsRunToShot = false;
        }
        else
        {
            walkSoldier.IsAllowPanic = false;
            walkSoldier.IsRunToShot = true;
        }
    }

    /// <summary>
    /// Allows the incoming whistle to play once per bomb. It is re-armed when the bomb lands or a
    /// new countdown starts.
    /// </summary>
    bool _isFlyBomb = true;

    /// <summary>
    /// The bomb countdown runs every frame before the periodic fire check, so a fire state changed
    /// in this frame's check affects bombs from the next frame on.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        if (!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle && !_isHappend)
        {
            // Counts down only while positive. If fire stops before it reaches zero, it ends at or
            // below zero and stays there until the next fire start sets it again.
            if (_bombDelay > 0)
            {
                _bombDelay -= Time.deltaTime;

                // The whistle plays within the last two seconds before a blast, and _isFlyBomb
                // limits it to one play per bomb. For example, a 6-second delay whistles in the
                // first frame where the value drops to 2 or below.
                if (IsFire && _isFlyBomb && _bombDelay >= 0 && _bombDelay <= 2f)
                {
                    _isFlyBomb = false;
                    _audioSource.PlayOneShot(FlyBombAudion);
                }

                if (_bombDelay <= 0 && IsFire)
                {
                    _isFlyBomb = true;
                    // Turns the effect so its up axis points along the camera's view direction.
                    Quaternion rotation = Quaternion.FromToRotation(Vector3.up, _mainCamera.transform.forward);
                    if (explosionPrefab == null)
                        explosionPrefab = Resources.Load("Prefabs/Effects/Eplosion") as GameObject;
                    // Offsets are whole numbers from 0 to 14 on x and z, plus one unit down, so
                    // blasts land only toward +x and +z of the camera. An offset of (3, -1, 4) is
                    // about 5.1 units away; (5, -1, 4) is about 6.5.
                    Vector3 pos = _mainCamera.transform.position + new Vector3(Random.Range(0, 15), -1, Random.Range(0, 15));
                    Instantiate(explosionPrefab, pos, rotation);
                    Vector3 dir = _mainCamera.transform.position - pos;
                    // A blast within 6 units pushes the player 2 units away along the
                    // blast-to-camera direction, marks the sniper killed and stops with true. The
                    // outer guard then halts all later updates.
                    if ((_mainCamera.transform.position - pos).magnitude < 6f)
                    {
                        dir.Normalize();
                        _player.transform.position += dir * 2f;
                        Level.IsSniperKilled = true;
                        Level.StopSniper(true);
                    }

                    // The next bomb falls only if enemies are still firing when this countdown
                    // runs out.
                    _bombDelay = Random.Range(4, 10);
                }
            }

            if (_delayVerify > 0)
            {
                _delayVerify -= Time.deltaTime;

                if (_delayVerify <= 0)
                {
                    // Reset before the shot flags below, which may shorten the next wait to 1
                    // second.
                    _delayVerify = 5f;

                    int killed = 0;
                    foreach (KeyValuePair<int, TargetInfo> pair in Level.TargetsInfo)
                    {
                        if (pair.Value.IsDead)
                            killed++;
                    }

                    // On a match the level ends and the result delay starts; the rest of this
                    // check still runs, but later checks are skipped.
                    if (killed == _targetCount)
                    {
                        _isHappend = true;
                        Level.StopSniper(false);
                        _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                    }

                    bool isFireState = false;
                    if (!IsFire)
                    {
                        if (_isAfterDelayShot)
                        {
                            _isAfterDelayShot = false;
                            for (int i = 0; i < _enemies.Count; i++)
                            {
                                Transform enemy = _enemies[i];

                                // Walking alone triggers fire here; there is no detected-sniper
                                // test in this level.
                                bool triggersFire = WeaponState.WalkMode == SniperState.Walk;
                                if (!triggersFire)
                                {
                                    if ((_targetTransform.position - enemy.position).magnitude < WalkDetectFire)
                                        triggersFire = true;
                                }
                                if (triggersFire)
                                    isFireState = true;
                                else
                                {
                                    SoldierShotAnimation soldierShot = enemy.GetComponent<SoldierShotAnimation>();
                                    if (soldierShot != null)
                                        soldierShot.Aim = true;

                                    WalkSoldierAnimation walkSol = enemy.GetComponent<WalkSoldierAnimation>();
                                    if (walkSol != null)
                                        walkSol.Aim = true;
                                }

                                if (isFireState)
                                    break;
                            }
                        }
                        else if (_isAfterDelaySilenceShot)
                        {
                            // Silenced-shot follow-up: fire follows only if the shot left a newly
                            // dead, not yet recorded enemy or the shot count is above 15.
                            _isAfterDelaySilenceShot = false;

                            bool worked = false;
                            for (int i = 0; i < _enemies.Count; i++)
                            {
                                Transform enemy = _enemies[i];
                                int id = enemy.GetInstanceID();
                                if (Level.TargetsInfo.ContainsKey(id) && Level.TargetsInfo[id].IsDead && !_killedNames.Contains(enemy.name))
                                {
                                    _killedNames.Add(enemy.name);
                                    worked = true;
                                    break;
                                }
                            }
                            if (worked || Level.ShotCount > 15)
                            {
                                for (int i = 0; i < _enemies.Count; i++)
                                {
                                    Transform enemy = _enemies[i];

                                    bool triggersFire = WeaponState.WalkMode == SniperState.Walk;
                                    if (!triggersFire)
                                    {
                                        if ((_targetTransform.position - enemy.position).magnitude < WalkDetectFire)
                                            triggersFire = true;
                                    }
                                    if (triggersFire)
                                        isFireState = true;

                                    if (isFireState)
                                        break;
                                }
                            }
                        }

                        // Flags are consumed only during quiet checks; if both are set, the
                        // silenced one waits for a later check.
                        if (Level.IsBigShot)
                        {
                            Level.IsBigShot = false;
                            _delayVerify = 1f;
                            _isAfterDelayShot = true;
                        }
                        else if (Level.IsSilencerShot)
                        {
                            Level.IsSilencerShot = false;
                            _delayVerify = 1f;
                            _isAfterDelaySilenceShot = true;
                        }

                        // Unhit enemies spot the player within 600 units by default when walking
                        // or 500 when crouched. For example, an enemy 550 away triggers only while
                        // walking.
                        for (int i = 0; i < _enemies.Count; i++)
                        {
                            Transform enemy = _enemies[i];
                            if (!Level.TargetsInfo.ContainsKey(enemy.GetInstanceID()))
                            {
                                float dist = (_targetTransform.position - enemy.position).magnitude;
                                if ((dist < WalkDetectFire && WeaponState.WalkMode == SniperState.Walk) ||
                                    (dist < CroachDetectFire && WeaponState.WalkMode == SniperState.Crouch))
                                    isFireState = true;

                                if (isFireState)
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // While firing, fire continues if any unhit enemy is within OfferDistance.
                        // For example, with 3 unhit enemies and 2 beyond 800, 2 < 3 keeps fire; if
                        // all are beyond it, or none are unhit, fire stops.
                        int farEnemiesCount = 0;
                        int enemiesCount = 0;
                        for (int i = 0; i < _enemies.Count; i++)
                        {
                            Transform enemy = _enemies[i];
                            if (!Level.TargetsInfo.ContainsKey(enemy.GetInstanceID()))
                            {
                                enemiesCount++;

                                if ((_targetTransform.position - enemy.position).magnitude > OfferDistance)
                                    farEnemiesCount++;
                            }
                        }

                        if (farEnemiesCount < enemiesCount)
                            isFireState = true;
                    }


                    // SendFire goes only to enemies without a TargetsInfo entry, and only when the
                    // state changes.
                    if (isFireState != IsFire)
                    {
                        for (int i = 0; i < _enemies.Count; i++)
                        {
                            Transform enemy = _enemies[i];
                            if (!Level.TargetsInfo.ContainsKey(enemy.GetInstanceID()))
                                enemy.SendMessage("SendFire", isFireState, SendMessageOptions.DontRequireReceiver);
                        }

                        IsFire = isFireState;

                        // Starting fire arms a bomb 4 to 9 seconds out and re-arms the whistle.
                        // Stopping fire leaves _bombDelay as it is, so the pending countdown
                        // expires without a blast.
                        if (isFireState)
                        {
                            _bombDelay = Random.Range(4, 10);
                            _isFlyBomb = true;
                        }
                    }
                }
            }
        }
    }
}
