using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Bridges the game to a jslib layer: it passes its object name and callback method names to
/// WWWManager, and the page answers by calling the public callbacks below.
/// </summary>
public class VKAdapter : MonoBehaviour {
  public readonly Dictionary<string, SocialData> SocialData =
    new Dictionary<string, SocialData>(32);

  public bool IsLoaded { get; private set; }

  private static VKAdapter _instance;

  private string _gameObjectName = "VKAdapter";

  /// <summary>
  /// Each Awake overwrites the static reference, so Instance returns the adapter that woke last.
  /// </summary>
  private void Awake() {
    _instance = this;
  }

  public static VKAdapter Instance {
    get {
      return _instance;
    }
  }

  public string UserId { get; private set; }
  public string AuthKey { get; private set; }
  public string Protocol { get; private set; }

  private void Start() {
    return;
  }

  private void Update() {
    return;
  }

  public void Init() {
    // The callback strings must stay equal to the names of InitSuccess and InitError, or the reply
    // finds no method to call.
    WWWManager.VKInit(_gameObjectName, "InitSuccess", "InitError");
    return;
  }

  //вызов jslib скрипта для получения параметров из url
  public void GetParams() {
    WWWManager.VKLoadParams(_gameObjectName, "OnLoadParams");
    return;
  }

  public void GetUserInfo(string viewer_id) {
    // An id that already has an entry in SocialData returns at once.
    if (Instance.SocialData.ContainsKey(viewer_id)){
      return;
    }

    return;
  }

  public void Write(string mes) {
    return;
  }

  //вызов jslib скрипта для получения фотографии пользователя, необходимо, чтобы пользователь выбрал на компьютере файл с изображением
  public void GetUserPhoto() {
    WWWManager.ImageUploaderCaptureClick(_gameObjectName, "FileSelected");
    return;
  }

  public void AdsLoad(string errorCode) {
    return;
  }

  #region CallBackFunctions

  //вызывается после успешной поставновки библиотеки VKWebAppAPI на страницу
  public void InitSuccess(string ParamData) {
    // Success chains into GetParams, whose answer arrives in OnLoadParams.
    GameSettings.IsInitVK = true;
    Write("Инициализация получилась ");
    GetParams();

    return;
  }

  //вызывается после если невозможно получить параметры текущей страницы
  public void InitError(string ParamData) {
    Write("Инициализация не получилась ");

    return;
  }

  //обработка данных из url
  public void OnLoadParams(string id) {
    if (id != null) {
      Write("Идентификатор пользователя " + id);
      GetUserInfo(id);
    }

    // IsLoaded turns true even when id is null.
    IsLoaded = true;
    return;
  }

  public void RecvParams(string url) {
    Write("RecvParams: " + url);
    // Any url not starting with "https" gets "http".
    if (url.StartsWith("https")) {
      Protocol = "https";
    } else {
      Protocol = "http";
    }
    url = url.Split('?')[1];
    var args = url.Split('&');
    foreach (var item in args) {
      var pair = item.Split('=');
      switch (pair[0]) {
        case "viewer_id":
          UserId = pair[1];
          Write("UserID set to " + UserId);
          break;
        case "auth_key":
          AuthKey = pair[1];
          Write("AuthKey set to " + AuthKey);
          break;
        default:
          break;
      }
    }

    if (UserId != null) {
      GetUserInfo(UserId);
    }
    IsLoaded = true;
    return;
  }

  public void OnGetPlayer(string str) {
    return;
  }

  //вызывается после выбора файла с изображением: фотография показывается в VKInfo
  public void FileSelected(string photo) {
    // Needs a VKInfo in the scene; the selected photo string is wrapped in a fresh SocialData.
    FindObjectOfType<VKInfo>().SetInfo(new SocialData { Photo = photo });
  }

  #endregion
}
