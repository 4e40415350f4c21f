/*
 * Network variant of the river level. Start applies the same terrain draw settings, a different
 * random environment, and a single target. Update polls the dead count every 6 seconds, after an
 * initial 5. It ends the level as won, stopping the sniper and starting the result delay, when
 * exactly one target is dead.
 */
using UnityEngine;

public class LevelRiverNetwork :LevelSettingsBase {
    private float _delayVerify = 5f;
    private const float DELAY_VERIFY = 6f;
    private bool _isHappend;
    private int _targetCount;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();


        if (!GameSettings.IsDrawInstansing)
        {
            var terrain = GetComponent<Terrain>();

            terrain.drawTreesAndFoliage = false;
        }
        else
        {
            var terrain = GetComponent<Terrain>();
            terrain.detailObjectDistance = GameSettings.GrassRange;
            terrain.treeDistance = GameSettings.TreeRange;
        }

        PrepareGui();
        SetRandomEnvironment(700f, 730f, 24f, 29f, 65f, 75f, 9, 21);
        _targetCount = 1;
    }

    protected override void Update()
    {
        base.Update();

        if (!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle && !_isHappend && _delayVerify > 0)
        {
            _delayVerify -= Time.deltaTime;
            if (_delayVerify <= 0)
            {
                _delayVerify = DELAY_VERIFY;

                int deadCount = 0;
                foreach (var item in Level.TargetsInfo)
                {
                    if (item.Value.IsDead)
                    {
                        deadCount++;
                    }
                }

                // Exact equality with the single target; the _isHappend flag then stops further
                // polling.
                if (deadCount == _targetCount)
                {
                    _isHappend = true;
                    Level.StopSniper(false);
                    _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                }
            }
        }
    }
}
