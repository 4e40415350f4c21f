using System;
using UnityEngine;
using UnityEngine.UI;

public class RotateFanScript : MonoBehaviour
{
    private Animator _animator;

    private float _correctSpeed;
    private Animation _animtion;

    [SerializeField]
    private GameObject _calcGameObject;
    [SerializeField]
    private GameObject _meteoGameObject;
    [SerializeField]
    private Text _windsTextMesh;
    public Text WindsTextMesh { get => _windsTextMesh; set => _windsTextMesh = value; }
    public Text TemretureTextMesh { get => _temretureTextMesh; set => _temretureTextMesh = value; }
    public Text PsiTextMesh { get => _psiTextMesh; set => _psiTextMesh = value; }
    public Text AltTextMesh { get => _altTextMesh; set => _altTextMesh = value; }
    public GameObject CalcGameObject { get => _calcGameObject; set => _calcGameObject = value; }
    public GameObject MeteoGameObject{ get => _meteoGameObject; set => _meteoGameObject = value; }

    [SerializeField]
    private Text _psiTextMesh;
    [SerializeField]
    private Text _altTextMesh;
    [SerializeField]
    private Text _temretureTextMesh;

    public enum DeviceState
    {
        Meteo,
        Calc,
    }

    public DeviceState CurrentState { get; set; }

    private string _fanAnimName;
    private int _windspogr;
    private float _windspogrFact;

    private Camera m_MainCamera;

    /// <summary>
    /// Start calls this once. CurrentState starts as Meteo, so the device opens in Calc with the
    /// meteo view shown.
    /// </summary>
    public void ChangeDeviceState()
    {
        //меняем состояние
        CurrentState = CurrentState == DeviceState.Calc ? DeviceState.Meteo : DeviceState.Calc;
        switch (CurrentState)
        {
            case DeviceState.Meteo:
                if (MeteoGameObject != null) //если метео объекта не дабавлено, то будет нуль селектор эксепшн
                {
                    MeteoGameObject.SetActive(false);
                }
                if (CalcGameObject != null) //если объекта не дабавлено, то будет нуль селектор эксепшн
                {
                    CalcGameObject.SetActive(true);
                }

                break;
            case DeviceState.Calc:
                if (MeteoGameObject != null) //если объекта не дабавлено, то будет нуль селектор эксепшн
                {
                    MeteoGameObject.SetActive(true);
                }
                if (CalcGameObject != null) //если объекта не дабавлено, то будет нуль селектор эксепшн
                {
                    CalcGameObject.SetActive(false);
                }

                break;
            default:
                break;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        m_MainCamera = Camera.main;
        _fanAnimName = "RotateFan";
        Debug.Log(_fanAnimName);
        _animtion = GetComponent<Animation>();
        if(_animtion!=null)
        {
            // The clip is started and then frozen at speed 0, so Update can set the speed without
            // starting it again, unless a check without wind stopped it.
            _animtion.Play(_fanAnimName);
            _animtion[_fanAnimName].speed = 0f;
       }
       WindsTextMesh.text = (0).ToString("0.0");
       // The integer form of Range leaves out the upper bound, so this is -7 to 6. The factor is
       // therefore -1.4 to 1.2; for example, 5 gives 1.0.
       _windspogr = UnityEngine.Random.Range(-7, 7);
       _windspogrFact =0.1f*_windspogr*2f;
       // With ZeroMeteo weather or no environment, the temperature, altitude and humidity texts keep
       // their scene values.
       if (WeaponState.Environment!=null && WeaponState.CurrentMeteoType!=MeteoEnum.ZeroMeteo)
       {
          TemretureTextMesh.text = WeaponState.Environment.Temp.ToString("0.0")+"°C";
          AltTextMesh.text =  WeaponState.Environment.Alt.ToString("0.0")+"mm";
          PsiTextMesh.text =  WeaponState.Environment.Psi.ToString("0")+"%";
       }

        ChangeDeviceState();
    }
    float nextVerify = 2f;
    // Update is called once per frame
    void Update()
    {
        // The countdown only runs once an environment exists. The first check comes 2 s later,
        // then every 2 s, or every 4 s while there is no wind.
        if (nextVerify > 0 && WeaponState.Environment!=null)
        {
            nextVerify -= Time.deltaTime;
            if (nextVerify <= 0)
            {
                if (WeaponState.Environment.SpeedWindVector==Vector3.zero)
                {
                    _animtion[_fanAnimName].speed = 0f;
                    _animtion.Stop();
                    nextVerify = 4f;
                    return;
                }
                Vector3 wind= WeaponState.Environment.SpeedWindVector;
                Vector3 targetDirection = m_MainCamera.transform.forward;
                targetDirection.Normalize();
                // Only the part of the wind along the camera's view drives the fan. For example,
                // 10 along it gives a fan speed of 2.
                float windSpeed = Vector3.Dot(targetDirection, wind);
                _correctSpeed = windSpeed/5f;
                // The random gust moves only the shown number away from zero. The fan speed was
                // already taken before it.
                if (WeaponState.CurrentMeteoType == MeteoEnum.ZeroMeteo)
                {
                    if (windSpeed>=0)
                    {
                        windSpeed += _windspogrFact;
                    }
                    else if (windSpeed<0)
                    {
                        windSpeed -= _windspogrFact;
                    }
                }
                if (!_animtion.IsPlaying(_fanAnimName))
                    _animtion.Play(_fanAnimName);
                _animtion[_fanAnimName].speed = _correctSpeed;
                WindsTextMesh.text = windSpeed.ToString("0.0");
                nextVerify = 2f;
            }
        }
    }
}
