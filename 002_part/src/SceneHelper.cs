/*
 * Loads scenes asynchronously behind a full-screen loading overlay, using one SceneHelper object
 * that survives scene changes. LoadLevel goes through StartScene, which makes sure the instance
 * exists and then runs the SwitchScene coroutine on it. That coroutine toggles doneLoading. OnGUI
 * uses the flag to draw the black screen, image and progress text, and Update uses it to decide
 * when to call LevelActive.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneHelper : MonoBehaviour {
    private static SceneHelper _instanceSceneHelper;
    private static Texture2D _staticRectTexture;
    private static GUIStyle _staticRectStyle;

    /// <summary>
    /// Each new instance replaces the static reference. DontDestroyOnLoad keeps it, and its running
    /// coroutine, alive through the scene switch it starts.
    /// </summary>
    void Awake() {
        DontDestroyOnLoad(gameObject);
        _instanceSceneHelper = this;
    }

    static Rect _position;

    private double _delay = 0;
    private string _progres;
    [SerializeField]
    private Texture2D _loadImg;
    void Start() {
        _loadImg = Resources.Load<Texture2D>("Load");
    }

    /// <summary>
    /// Instantiating the prefab runs its Awake, which fills _instanceSceneHelper.
    /// </summary>
    public static void Init() {
        if (_instanceSceneHelper == null) {
            GameObject prefab = Resources.Load("Prefabs/SceneHelper") as GameObject;
            Instantiate(prefab);
        }
    }

    private static void StartScene(string sceneName) {
        Init();
        // If no instance exists, the scene loads synchronously with no overlay.
        if (_instanceSceneHelper == null) {
            SceneManager.LoadScene(sceneName);
        } else {
            // This restarts the one-second poll in Update that waits for loading to end.
            _instanceSceneHelper._delay = 1;
            _instanceSceneHelper.StartCoroutine(_instanceSceneHelper.SwitchScene(sceneName));
        }
    }



    private bool doneLoading = true;
    private static void _plaginWP8Execute_OnLoadLevel(string sceneName) {
    }

    public static void GUIDrawRect(Rect position, Color color) {
        // The 1x1 texture and its style are cached in statics and rebuilt only when the width or
        // height differs from the last rectangle cached.
        if (_staticRectTexture == null || !object.Equals(position.width, _position.width) | !object.Equals(position.height, _position.height)) {
            _position = position;
            _staticRectTexture = new Texture2D(1, 1);
            _staticRectStyle = new GUIStyle();

            _staticRectTexture.SetPixel(0, 0, color);
            _staticRectTexture.Apply();

            _staticRectStyle.normal.background = _staticRectTexture;
        }

        GUI.Box(position, GUIContent.none, _staticRectStyle);
    }

    private void OnGUI() {
        if (!doneLoading) {
            float coordX = (((float)Screen.width) - ((float)_loadImg.width)) / 2f;
            float coordY = (((float)Screen.height) - ((float)_loadImg.height)) / 2f;

            Rect rectLoad = new Rect(coordX, coordY, _loadImg.width, _loadImg.height);

            Rect labelPosition = new Rect(
                    0,
                    coordY + _loadImg.height + 1,
                    Screen.width,
                    55);


            // GUI color and label skin settings are global, so they are saved here and restored
            // after the text is drawn.
            var tempColor = GUI.color;
            var tempAligment = GUI.skin.label.alignment;
            var tempFontSize = GUI.skin.label.fontSize;

            GUI.skin.label.fontSize = 50;
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;

            GUIDrawRect(new Rect(0, 0, Screen.width, Screen.height), Color.black);

            if (_loadImg == null) {
                _loadImg = Resources.Load<Texture2D>("Load");
            }

            GUI.Label(rectLoad, _loadImg);
            GUI.color = Color.yellow;
            GUI.Label(labelPosition, _progres);

            GUI.skin.label.alignment = tempAligment;
            GUI.skin.label.fontSize = tempFontSize;
            GUI.color = tempColor;
        }
    }

    public static void LoadLevel(string name) {
        try {
            StartScene(name);
        } catch (Exception e) {
            Debug.Log(e.Message);
        }
    }

    public static void LevelActive() {
    }

    public static void LevelStarted() {
    }

    void Update() {
        // This polls once a second and re-arms while loading is unfinished. Once loading is done
        // it calls LevelActive and waits until StartScene sets _delay again. Because _delay starts
        // at 0, the call also happens on the first frame.
        if (_delay >= 0) {
            _delay -= Time.deltaTime;
            if (_delay < 0) {
                if (doneLoading) {
                    LevelActive();
                } else {
                    _delay = 1;
                }
            }
        }
    }

    IEnumerator SwitchScene(string sceneName) {
        _progres = "0%";
        doneLoading = false;
        AsyncOperation loadNewScene = SceneManager.LoadSceneAsync(sceneName);
        // With activation held back, the load pauses at progress 0.9. At that point the text shows
        // "90%" and activation is allowed, so the switch can complete.
        loadNewScene.allowSceneActivation = false; // to hide load scene background
        while (!loadNewScene.isDone) {
            if (loadNewScene.progress >= 0.9f) {
                _progres = loadNewScene.progress * 100 + "%";
                loadNewScene.allowSceneActivation = true;
            }
            yield return new WaitForEndOfFrame();
        }
        // Assets the new scene no longer uses are freed before doneLoading removes the overlay.
        AsyncOperation unloadCurrentSceneAssets = Resources.UnloadUnusedAssets();
        while (!unloadCurrentSceneAssets.isDone) {
            yield return new WaitForEndOfFrame();
        }
        _progres = "100%";
        doneLoading = true;
    }
}
