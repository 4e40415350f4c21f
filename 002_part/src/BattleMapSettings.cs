using UnityEngine;

/// <summary>
/// Battle map settings: настройки для карт с состяэаниями
/// </summary>
public class BattleMapSettings : MonoBehaviour
{
    /// <summary>
    /// Последняя пройденная миссия
    /// </summary>
    public string LastLevelHappend { get;private set; }

    /// <summary>
    /// Класс для работы с сериализацией настроек миссий
    /// </summary>
    public LevelsPrefs LevelPrefs { get; private set; }

    /// <summary>
    /// Prefs are loaded in Awake so LastLevelHappend is ready before other components read it in
    /// Start.
    /// </summary>
    void Awake()
    {
        LevelPrefs = new LevelsPrefs();
        LevelPrefs.Load();
        LastLevelHappend = LevelPrefs.LoadLastHappend();
    }

    void Start()
    {
        SceneHelper.LevelStarted();
    }

    void Update()
    {
        // Escape, or the Android back button, returns to the Ammunition scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneHelper.LoadLevel("Ammunition");
        }
    }

    /// <summary>
    /// Очистить загруженные карты
    /// </summary>
    private void OnDestroy()
    {
        SelectMap.AllMaps = null;
        SelectMap.LoadedScene = "";
    }
}
