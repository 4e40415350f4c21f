using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>The multiplayer duel, the ads and the social network.</summary>
public class NetworkTests : SceneTest
{
    public NetworkTests()
    {
        UnityEngine.Random.InitState(5);
        GameSettings.IsArcade = false;
        GameSettings.IsInitVK = false;
        // The mode the menu chose (ButtonScript) and the loadout it saved.
        GameSettings.IsNetwork = true;
        PlayerPrefs.SetString("PlayerAmmunition", "SVD;x7;ZeroMeteo");
        new PlayerAmmunitionPrefs().Load();
    }

    static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    // The Multiplayer scene that the menu opens, with its network manager.
    static MultiplayerManager Multiplayer()
    {
        SceneManager.LoadScene("Multiplayer");
        var manager = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Network/MultiplayerManager"))).GetComponent<MultiplayerManager>();
        EngineHost.Frame();
        return manager;
    }

    // The duel button, then the network level's object as its scene holds it: the terrain, with its sound
    // and 10 cartridges, and the ground; its first frame runs before anyone joins.
    static void Duel()
    {
        Object.FindObjectOfType<OfflineControlsHook>().UIStartDuel();
        Battle<LevelRiverNetwork>().CartridgeOnLevel = 10;
        Ground();
        EngineHost.Frame();
    }

    [Fact]
    public void A_duel_joins_the_network_level_shows_the_other_sniper_and_his_death_wins_with_the_result_back_on_the_offline_canvas()
    {
        var manager = Multiplayer();
        var offline = Object.FindObjectOfType<OfflineControlsHook>();
        Assert.Same(offline.firstButton.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);

        // No match is open: the duel button hosts a new one, in the network level.
        Duel();
        Assert.Equal("LevelRiverNetwork", ActiveScene);
        Assert.NotNull(manager.matchMaker);

        // The player adds himself on the match maker's canvas, then the other player joins from his game, at his spawn point 60 m ahead.
        Object.FindObjectOfType<LobbyCanvasHook>().UIAddPlayer();
        var other = new NetworkClient();
        other.Connect(manager.matchInfo);
        ClientScene.AddPlayer(other.connection, 0);
        other.connection.playerControllers.Single().gameObject.transform.position = new Vector3(0f, 0f, 60f);
        EngineHost.Frame();
        Assert.Null(Object.FindObjectOfType<OfflineControlsHook>());
        var player = NetworkClient.allClients[0].connection.playerControllers.Single().gameObject;
        var enemy = other.connection.playerControllers.Single().gameObject;
        Assert.Same(player.GetComponent<SniperNetwork>(), WeaponState.Rifle.NetorkShotinProvider);
        Assert.Same(player.transform.Find("FPSCommonComponents/Main Camera").GetComponent<Camera>(), Camera.main);
        Assert.Equal("Player", player.tag);
        Assert.Equal("EnemySoldier", enemy.tag);
        Assert.True(enemy.GetComponent<FirstPersonSniper>().IsProxy);

        // He walks, looks up, crouches and fires in his game; his sniper here does the same.
        var his = enemy.GetComponent<SniperNetwork>();
        enemy.transform.position = new Vector3(0f, 0f, 50f);
        enemy.transform.GetChild(0).localEulerAngles = new Vector3(-10f, 0f, 0f);
        his.ChangeMode(SniperState.Crouch);
        his.Shot(enemy.transform.position, Vector3.back);
        EngineHost.Frame();
        var body = enemy.GetComponent<Animator>();
        Assert.Equal(1f, body.GetFloat("Speed"));
        Assert.Equal(10f, body.GetFloat("VerAimAngle"), 3);
        Assert.True(body.GetBool("IsCroach"));
        Assert.Same(his.ShotClip, enemy.GetComponent<AudioSource>().lastPlayed);
        // What the player does goes to the others only: his own copy here stays as it is.
        WeaponState.Rifle.NetorkShotinProvider.ChangeMode(SniperState.Crouch);
        Assert.False(player.GetComponent<Animator>().GetBool("IsCroach"));

        // From a fresh start the player has the level's 10 cartridges and the first stock of his caliber; his bullet kills the other sniper, who is
        // the enemy sniper, and the level is won; the player lives.
        Assert.Equal(10 + 30, WeaponState.Ammunition.Ammo.Values.Sum(m => m.Count));
        Fire(player.GetComponent<FirstPersonSniper>());
        EngineHost.Frames(70, 0.1f);
        Assert.True(Level.TargetsInfo.Values.Single().IsDead);
        Assert.True(Level.IsEnemySniperKilled);
        Assert.False(Level.IsSniperKilled);
        Assert.False(player.GetComponent<CharacterController>().enabled);

        // The online canvas's exit: back on the offline canvas, which shows the won duel's result once.
        Object.FindObjectOfType<ConnectionCanvasHook>().UIExit();
        EngineHost.Frame();
        Assert.Equal("Multiplayer", ActiveScene);
        Assert.NotNull(Object.FindObjectOfType<OfflineControlsHook>());
        Assert.Null(Object.FindObjectOfType<ConnectionCanvasHook>());
        Assert.Null(Object.FindObjectOfType<LobbyCanvasHook>());
        var result = Object.FindObjectOfType<MessageWND>();
        Assert.Equal(L.String219, result.Capiton.text);
        manager.offlineCanvas.Hide();
        manager.offlineCanvas.Show();
        EngineHost.Frame();
        Assert.Null(Object.FindObjectOfType<LevelResult>());
        // The result's OK loads the Multiplayer scene again, and the offline canvas takes the focus back.
        var events = UnityEngine.EventSystems.EventSystem.current;
        events.SetSelectedGameObject(null);
        result.ClickOk();
        EngineHost.Frames(2);
        Assert.Same(Object.FindObjectOfType<OfflineControlsHook>().firstButton.gameObject, events.currentSelectedGameObject);
    }

    [Fact]
    public void The_exit_button_leaves_a_lost_duel_and_closes_its_match_so_the_next_duel_hosts_a_new_one()
    {
        var manager = Multiplayer();
        Duel();
        var first = manager.matchInfo;
        Object.FindObjectOfType<LobbyCanvasHook>().UIAddPlayer();
        EngineHost.Frame();

        Object.FindObjectOfType<FirstPersonSniper>().ButtonExit();
        Object.FindObjectOfType<MessageWND>().ClickOk();
        EngineHost.Frame();
        Assert.Equal("Multiplayer", ActiveScene);
        Assert.Equal(L.String220, Object.FindObjectOfType<MessageWND>().Capiton.text);

        Duel();
        Assert.NotSame(first, manager.matchInfo);
        Object.FindObjectOfType<LobbyCanvasHook>().UIAddPlayer();
        Assert.Single(NetworkClient.allClients[0].connection.playerControllers);
    }

    [Fact]
    public void A_duel_joins_a_match_that_has_room_instead_of_hosting_one()
    {
        MatchInfo open = null;
        new GameObject("OtherGame").AddComponent<NetworkMatch>().CreateMatch("duel", 2, true, "", "", "", 0, 0, (ok, info, match) => open = match);
        var manager = Multiplayer();

        Object.FindObjectOfType<OfflineControlsHook>().UIStartDuel();
        Assert.Same(open, manager.matchInfo);
        Assert.Equal("LevelRiverNetwork", ActiveScene);
    }

    [Fact]
    public void The_banner_shows_only_on_the_result_purchase_control_and_map_scenes_and_the_interstitial_shows_once_loaded_and_goes_with_the_next_scene()
    {
        var banner = new GameObject("Banner").AddComponent<Banner>();
        var interstitial = new GameObject("Interstitial").AddComponent<Interstitial>();
        var bannerView = Field<BannerView>(banner, "bannerView");
        var ad = Field<InterstitialAd>(interstitial, "interstitial");
        Assert.False(bannerView.IsShown);

        // A scene loaded before the ad is stays with it.
        SceneManager.LoadScene("Battle");
        Assert.False(ad.IsShown);
        EngineHost.Frame();
        Assert.True(ad.IsShown);
        Assert.True(interstitial != null);

        foreach (var (scene, shown) in new[] { ("GlobalResult", true), ("LevelRock", false), ("Purchase", true), ("Battle", false), ("SoundControl", true), ("SelectBattle", true) })
        {
            SceneManager.LoadScene(scene);
            EngineHost.Frame();
            Assert.Equal(shown, bannerView.IsShown);
        }
        Assert.True(interstitial == null);
        Assert.False(ad.IsShown);
        // Gone, it no longer answers the scene loads that follow.
        var loaded = (System.Delegate)typeof(SceneManager).GetField("sceneLoaded", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.DoesNotContain(loaded.GetInvocationList(), handler => handler.Target is Interstitial);
    }

    [Fact]
    public void A_request_run_as_a_coroutine_hands_the_callback_the_finished_request()
    {
        var request = new WWW("https://photos.example/u123.jpg", null, null);
        WWW answered = null;
        new GameObject("Loader").AddComponent<MonoBehaviour>().StartCoroutine(request.WWWContinueWith(w => answered = w));
        EngineHost.Frame();
        Assert.Same(request, answered);
    }

    // The social network's page with its address, and the adapter and the profile photo as the scene holds them.
    static (VKAdapter, VKInfo) VKPage(string url)
    {
        VK.Page.Url = url;
        VK.Page.PickedFile = "https://photos.example/u123.jpg";
        var adapter = new GameObject("VKAdapter").AddComponent<VKAdapter>();
        var info = new GameObject("VKInfo").AddComponent<VKInfo>();
        info.Photo = new GameObject("Photo").AddComponent<Image>();
        EngineHost.Frame();
        return (adapter, info);
    }

    [Fact]
    public void Signing_in_on_the_VK_page_takes_the_user_from_the_page_address_and_shows_the_photo_the_user_picks()
    {
        var (adapter, info) = VKPage("https://vk.example/app?api_id=7&viewer_id=123&auth_key=abc");

        adapter.Init();
        Assert.True(GameSettings.IsInitVK);
        Assert.True(adapter.IsLoaded);
        // The page hands its address over.
        adapter.SendMessage("RecvParams", VK.Page.Url);
        Assert.Equal(("123", "abc", "https"), (adapter.UserId, adapter.AuthKey, adapter.Protocol));

        var photo = "http://proxy.example/host/proxy.php?url=https%3A%2F%2Fphotos.example%2Fu123.jpg";
        WWW.Served.Add(photo);
        adapter.GetUserPhoto();
        Assert.Equal(photo, WWW.Requested.Last());
        Assert.Equal(64, info.Photo.sprite.texture.width);
    }

    [Fact]
    public void A_picked_photo_address_with_its_own_query_reaches_the_proxy_whole_and_a_failed_download_shows_no_photo()
    {
        var (adapter, info) = VKPage("https://vk.example/app?api_id=7&viewer_id=123&auth_key=abc");

        adapter.FileSelected("https://photos.example/u123.jpg?size=200&crop=1");
        var asked = new System.Uri(WWW.Requested.Last());
        Assert.Equal("https://photos.example/u123.jpg?size=200&crop=1", System.Web.HttpUtility.ParseQueryString(asked.Query)["url"]);
        Assert.Null(info.Photo.sprite);
    }

    [Fact]
    public void Outside_the_VK_page_sign_in_fails_and_an_http_page_address_still_gives_the_user()
    {
        var (adapter, _) = VKPage(null);
        adapter.Init();
        Assert.False(GameSettings.IsInitVK);
        Assert.False(adapter.IsLoaded);

        adapter.SendMessage("RecvParams", "http://vk.example/app?viewer_id=2&auth_key=a");
        Assert.Equal(("2", "a", "http"), (adapter.UserId, adapter.AuthKey, adapter.Protocol));
        Assert.True(adapter.IsLoaded);
    }
}
