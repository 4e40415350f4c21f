/*
 * Runs a fifteen-shot range. The target starts 50 units from the player spawn and moves to 100,
 * 300, 700 and 1200 after each passed set of three shots. Shot scores each ring hit and judges
 * every third shot, and ShotAnotheCollision ends the run when a shot hits something else. Update
 * drives three timers in turn: a delayed range message, the exit with the result, and a final
 * return to the SelectBattle scene. A run that passes all five sets adds bonus cartridges to the
 * saved ammo.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 15 выстрелов
/// </summary>
public class Benchrest : MonoBehaviour
{
     private string _rangeText = "";
     private GameObject _text;
    private Text _infoText;
    private Animation _infoTextAnimation;
    bool _levelSecond;
    bool _levelThirt;
    bool _levelForth;
    bool _levelFifth;
    private bool _isResult;
    [SerializeField]public Transform Target;

	void Awake()
	{
        // The info text is parented to the object tagged Player when one exists, otherwise to the
        // terrain.
        var prefab = Resources.Load("Prefabs/InfoTextUI") as GameObject;
        _text = null;
       
        _text = Instantiate(prefab);
        if (_text != null)
        {
            _infoText = _text.GetComponentInChildren<Text>();
            _infoTextAnimation = _text.GetComponentInChildren<Animation>();
            _text.name = "InfoText";
            var parent = GameObject.FindGameObjectWithTag("Player");
            if (parent == null)
            {
                _text.transform.parent = FindObjectOfType<Terrain>().transform;
            }
            else
            {
                _text.transform.parent = parent.transform;
            }
        }

        StartText("+15 " + LocalizationManager.Instance.LocalizationCollection.String98 + "\n" + LocalizationManager.Instance.LocalizationCollection.String211,
            new Color(0.73f, 1, 0.1f));
        _rangeText = String.Format("{0}: {1}{2}", LocalizationManager.Instance.LocalizationCollection.String209, 50,
            LocalizationManager.Instance.LocalizationCollection.String194);
        // Update returns early until this runs out, so the range message follows the opening
        // message after 2 seconds.
        _rangeDelay = 2;
    }

    /// <summary>
    /// Restarts the floating text animation from a local height of 5 with the new text and color;
    /// it needs the info text built in Awake.
    /// </summary>
    public void StartText(string text, Color color)
    {
        _infoTextAnimation.Stop();
        _text.transform.localPosition = new Vector3(0, 5, 0);
        _infoText.text = text;
        _infoText.color = color;
        _infoText.fontSize = 12;
        _infoTextAnimation["InfoTextAnimation"].speed = 0.5f;
        _infoTextAnimation.Play("InfoTextAnimation");
    }

	void Start ()
	{
        Level.Clear();
        LevelSettingsBase.DistributeCartridgies(15);
        SceneHelper.LevelStarted();

	    playerSpawn = GameObject.Find("PlayerSpawn");
		
		// Only the target's X changes, placing it 50 units along negative X from the player spawn;
		// later sets move it the same way.
		Target.position=new Vector3(playerSpawn.transform.position.x-50,Target.position.y,Target.position.z);
        FindObjectOfType<FirstPersonSniper>().LeftTouchPad.gameObject.SetActive(false);
		WeaponState.Environment.Time = 12;
    }

    /// <summary>
    /// Counts down to showing the result; while it runs, Update skips the final countdown.
    /// </summary>
    private float _timeForExit;
	private float _timeForFinalExit;
    /// <summary>
    /// Sum of all scored shots; the most is 150, fifteen shots of 10.
    /// </summary>
    public int GlobalPoints;
    /// <summary>
    /// Score of the current set of three shots, reset after each set.
    /// </summary>
    public int Points;
    bool _isStop;
    bool _isHappy;
    /// <summary>
    /// Shots scored by Shot, compared with Level.ShotCount to spot a shot this class never scored.
    /// </summary>
    int _shotCount;
    private GameObject playerSpawn;
    private float _rangeDelay;

    // Update is called once per frame
    void Update ()
    {
        // The three countdowns run one at a time in this order, since each active one returns
        // before the later ones tick.
        if (_rangeDelay > 0)
        {
            _rangeDelay -= Time.deltaTime;
            if (_rangeDelay<=0)
            {
                StartText(_rangeText, new Color(0.73f, 1, 0.1f));
            }
            return ;
        }
        if (_timeForExit > 0)
        {
            _timeForExit -= Time.deltaTime;
            if (_timeForExit <= 0)
            {
                if (_isHappy)
                {
                    var preAmmo = new PlayerPrefsAmmo();
                    var ammo = preAmmo.Load("СartridgeAmmo");
                    var currentCartridge = preAmmo.GetCurrentWeaponCartidges(ammo);
                    // The bonus grows by 2 per point above 125. A perfect 150 gives 50 + (25 - 0)
                    // * 2 = 100, and the least passing total, 125 (25 in each of five sets), gives
                    // 50.
                    var bonus = 50 + (25 - (150 - GlobalPoints)) * 2;
                    StartText(LocalizationManager.Instance.LocalizationCollection.String213 + "\n" +
                              LocalizationManager.Instance.LocalizationCollection.String101 + ": " + bonus + " " +
                              LocalizationManager.Instance.LocalizationCollection.String98,
                        new Color(0.73f, 1, 0.1f));
                    currentCartridge += bonus;
                    preAmmo.SetCurrentWeaponCartidges(ammo, currentCartridge);
                    preAmmo.Save("СartridgeAmmo", ammo);
                }else
                {
					StartText(LocalizationManager.Instance.LocalizationCollection.String212,
                        new Color(0.73f, 1, 0.1f));
                }
                _timeForFinalExit = 2;
            }
            return;
        }
        if (_timeForFinalExit > 0)
        {
            _timeForFinalExit -= Time.deltaTime;
            if (_timeForFinalExit <= 0)
            {
                SceneHelper.LoadLevel("SelectBattle");
            }
        }

    }

    /// <summary>
    /// Ends the run 1 second later when a shot hits something other than the ring.
    /// </summary>
    public void ShotAnotheCollision()
    {
        // A shot already scored on the ring (a big caliber bullet flies on through it) is no miss.
        if (_shotCount == Level.ShotCount)
            return;
        _isStop = true;
        _timeForExit = 1;
    }

    public void Shot(string s)
    {
        // Any shot after the run has stopped or passed, or beyond the fifteenth, ends it 4 seconds
        // later.
        if (Level.ShotCount > 15 || _isStop||_isHappy)
        {
            _isStop = true;
            _timeForExit = 4;
            return;
        }
        _shotCount++;
        // A mismatch means Level counted a shot that this method did not score, so the run stops.
        if (Level.ShotCount != _shotCount)
        {
            _isStop = true;
            _timeForExit = 1;
            return;
        }
        int shotPoints = 0;
        // Ring labels 10 down to 6 score their value; any other label scores 0 but still counts as
        // a shot.
        switch (s)
        {
            case "10":
                shotPoints=10;
                break;
            case "9":
                shotPoints=9;
                break;
            case "8":
                shotPoints=8;
                break;
            case "7":
                shotPoints=7;
                break;
            case "6":
                shotPoints = 6;
                break;
        }
        Points += shotPoints;
        GlobalPoints += shotPoints;
        // Each set of three shots needs 25 of its 30 possible points: 9, 8, 8 passes with 25,
        // while 9, 8, 7 fails with 24. A pass shows the set score, moves the target to the next
        // range and queues its message 2 seconds later.
        if (Level.ShotCount == 3)
        {
            if (Points >= 25)
            {
                StartText(LocalizationManager.Instance.LocalizationCollection.String210 + ": " + Points.ToString(), new Color(0.73f, 1, 0.1f));
                _rangeText = String.Format("{0}: {1}{2}", LocalizationManager.Instance.LocalizationCollection.String209, 100,
                    LocalizationManager.Instance.LocalizationCollection.String194);
                _rangeDelay = 2;
                Target.position = new Vector3(playerSpawn.transform.position.x - 100, Target.position.y, Target.position.z);
            }
            else
                _isStop = true;
            Points = 0;
        }
        else if (Level.ShotCount == 6)
        {
            if (Points >= 25)
            {
                StartText(LocalizationManager.Instance.LocalizationCollection.String210 + ": " + Points.ToString(), new Color(0.73f, 1, 0.1f));

                _rangeText = String.Format("{0}: {1}{2}", LocalizationManager.Instance.LocalizationCollection.String209, 300,
                    LocalizationManager.Instance.LocalizationCollection.String194);
                _rangeDelay = 2;
				Target.position = new Vector3(playerSpawn.transform.position.x - 300, Target.position.y, Target.position.z);
			}
            else
                _isStop = true;
            Points = 0;
        }
        else if (Level.ShotCount == 9)
        {
            if (Points >= 25)
            {
                StartText(LocalizationManager.Instance.LocalizationCollection.String210 + ": " + Points.ToString(), new Color(0.73f, 1, 0.1f));
                _rangeText = String.Format("{0}: {1}{2}", LocalizationManager.Instance.LocalizationCollection.String209, 700,
                    LocalizationManager.Instance.LocalizationCollection.String194);
                _rangeDelay = 2;
                Target.position = new Vector3(playerSpawn.transform.position.x - 700, Target.position.y, Target.position.z);
            }
            else
                _isStop = true;
            Points = 0;
        }
        else if (Level.ShotCount == 12)
        {
            if (Points >= 25)
            {
                StartText(LocalizationManager.Instance.LocalizationCollection.String210 + ": " + Points.ToString(), new Color(0.73f, 1, 0.1f));
                _rangeText = String.Format("{0}: {1}{2}", LocalizationManager.Instance.LocalizationCollection.String209, 1200,
                    LocalizationManager.Instance.LocalizationCollection.String194);
                _rangeDelay = 2;
                Target.position = new Vector3(playerSpawn.transform.position.x - 1200, Target.position.y, Target.position.z);
            }
            else
                _isStop = true;

            Points = 0;
        }
        else if (Level.ShotCount == 15)
        {
            // The fifth set only decides the bonus; the run stops after it either way.
            if (Points >= 25)
            {
                StartText(LocalizationManager.Instance.LocalizationCollection.String210 + ": " + Points.ToString(), new Color(0.73f, 1, 0.1f));
                _isHappy = true;
            }
            _isStop = true;

            Points = 0;
        }


        // A stop from any check above shows the result 1 second later.
        if (_isStop)
        {
            _timeForExit = 1;
        }
    }
}
