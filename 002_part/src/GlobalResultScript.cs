/*
 * Fills a statistics screen from saved totals when the object starts. The label column (fields
 * without a suffix) gets localized captions, and the value column (fields ending in 2) gets
 * numbers returned by PlayerPrefsGlobalResult.Load. Six value labels are set to 0 before loading.
 * If Load returns null, those six show zeros, while the head-shot, percentage and average-time
 * labels keep whatever text they had. Win rate, hit rate and average battle time are derived from
 * the loaded counts, with guards for zero battles or shots. Start dereferences every Text field,
 * so each one must be assigned in the inspector.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;

public class GlobalResultScript : MonoBehaviour {

    /// <summary>
    /// Caption labels sit in the fields without a suffix; the fields ending in 2 hold the matching
    /// value labels that Start fills with numbers.
    /// </summary>
    [SerializeField]
    private Text _exp;

    public Text Exp
    {
        get { return _exp; }
        set { _exp = value; }
    }

    [SerializeField]
    private Text _targets;

    public Text Targets
    {
        get { return _targets; }
        set { _targets = value; }
    }

    [SerializeField]
    private Text _time;

    public Text Time
    {
        get { return _time; }
        set { _time = value; }
    }



    [SerializeField]
    private Text _battleCount;

    public Text BattleCount
    {
        get { return _battleCount; }
        set { _battleCount = value; }
    }

    [SerializeField]
    private Text _shots;

    public Text Shots
    {
        get { return _shots; }
        set { _shots = value; }
    }

    [SerializeField]
    private Text _victory;

    public Text Victory
    {
        get { return _victory; }
        set { _victory = value; }
    }





    /// <summary>
    /// Value-column labels, written only by Start from the loaded data or from the zero defaults.
    /// </summary>
    [SerializeField]
    private Text _exp2;

    public Text Exp2
    {
        get { return _exp2; }
        set { _exp2 = value; }
    }

    [SerializeField]
    private Text _targets2;

    public Text Targets2
    {
        get { return _targets2; }
        set { _targets2 = value; }
    }

    [SerializeField]
    private Text _time2;

    public Text Time2
    {
        get { return _time2; }
        set { _time2 = value; }
    }



    [SerializeField]
    private Text _battleCount2;

    public Text BattleCount2
    {
        get { return _battleCount2; }
        set { _battleCount2 = value; }
    }

    [SerializeField]
    private Text _shots2;

    public Text Shots2
    {
        get { return _shots2; }
        set { _shots2 = value; }
    }

    [SerializeField]
    private Text _victory2;

    public Text Victory2
    {
        get { return _victory2; }
        set { _victory2 = value; }
    }

    [SerializeField]
    private Text _headShots;

    public Text HeadShots
    {
        get { return _headShots; }
        set { _headShots = value; }
    }

    [SerializeField]
    private Text _headShots2;

    public Text HeadShots2
    {
        get { return _headShots2; }
        set { _headShots2 = value; }
    }




    [SerializeField]
    private Text _wonSt;

    public Text WonSt
    {
        get { return _wonSt; }
        set { _wonSt = value; }
    }

    [SerializeField]
    private Text _wonSt2;

    public Text WonSt2
    {
        get { return _wonSt2; }
        set { _wonSt2 = value; }
    }

    [SerializeField]
    private Text _shotSt;

    public Text ShotSt
    {
        get { return _shotSt; }
        set { _shotSt = value; }
    }

    [SerializeField]
    private Text _shotSt2;

    public Text ShotSt2
    {
        get { return _shotSt2; }
        set { _shotSt2 = value; }
    }

    [SerializeField]
    private Text _timeSt;

    public Text TimeSt
    {
        get { return _timeSt; }
        set { _timeSt = value; }
    }

    [SerializeField]
    private Text _timeSt2;

    public Text TimeSt2
    {
        get { return _timeSt2; }
        set { _timeSt2 = value; }
    }


    /// <summary>
    /// Captions are set first, then zero defaults, then loaded values, so loaded numbers overwrite
    /// the defaults.
    /// </summary>
    void Start ()
    {
        Exp.text = LocalizationManager.Instance.LocalizationCollection.String86;
        BattleCount.text = LocalizationManager.Instance.LocalizationCollection.String87;
        Victory.text = LocalizationManager.Instance.LocalizationCollection.String88;
        Targets.text = LocalizationManager.Instance.LocalizationCollection.String89;
        Time.text = LocalizationManager.Instance.LocalizationCollection.String90;
        Shots.text = LocalizationManager.Instance.LocalizationCollection.String91;
        HeadShots.text = LocalizationManager.Instance.LocalizationCollection.String92;
        WonSt.text = LocalizationManager.Instance.LocalizationCollection.String93;
        ShotSt.text = LocalizationManager.Instance.LocalizationCollection.String94;
        TimeSt.text = LocalizationManager.Instance.LocalizationCollection.String95;

        // "D" formats an integer as plain decimal digits, so each of these labels reads "0" until
        // data is loaded.
        Exp2.text = 0.ToString("D");
        BattleCount2.text = 0.ToString("D");
        Victory2.text = 0.ToString("D");
        Targets2.text = 0.ToString("D");
        Shots2.text = 0.ToString("D");
        Time2.text = 0.ToString("D");

        // A null result leaves the defaults above in place and skips every derived statistic.
        PlayerPrefsGlobalResult pr = new PlayerPrefsGlobalResult();
        var data = pr.Load();
        if (data != null)
        {
            Debug.Log(data.Experience);
            Exp2.text = data.Experience.ToString("D");
            BattleCount2.text = data.AllBattles.ToString("D");
            Victory2.text = data.WonBattles.ToString("D");
            Targets2.text = data.TargetsDestroed.ToString("D");
            Shots2.text = data.AllShots.ToString("D");
            HeadShots2.text = data.HeadShots.ToString("D");
            // Components are joined without zero padding; 1 day, 2 hours, 5 minutes and 9 seconds
            // shows as "1:2:5:9".
            Time2.text = data.GameTime.Days + ":" +
                data.GameTime.Hours + ":" +
                data.GameTime.Minutes + ":" +
                data.GameTime.Seconds;

            // Win rate: 3 won out of 8 battles gives 3/8*100 = 37.5, shown as "37.50%". With zero
            // or fewer battles it shows "0%" with no decimals, which avoids dividing by zero.
            WonSt2.text = data.AllBattles <= 0 ? 0 + "%" : ((float)data.WonBattles / (float)data.AllBattles * 100f).ToString("0.00") + "%";
            // Hit rate is destroyed targets per shot: 5 targets from 20 shots gives "25.00%". It
            // uses the same zero guard on AllShots.
            ShotSt2.text = data.AllShots <= 0 ? 0 + "%" : ((float)data.TargetsDestroed / (float)data.AllShots * 100f).ToString("0.00") + "%";

            // Average seconds per battle uses integer division, so remainders are dropped: 3725
            // seconds over 2 battles gives 1862 seconds, shown as "0:31:2".
            TimeSpan av = new TimeSpan(0, 0, data.AllBattles <= 0 ? 0 : ((int)data.GameTime.TotalSeconds / data.AllBattles));
            TimeSt2.text = av.Hours + ":" + av.Minutes + ":" + av.Seconds;

        }
    }
	
	
	void Update () {
	
	}
}
