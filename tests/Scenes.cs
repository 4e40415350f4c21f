using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>The scenes' objects and the moves that several test files build and make alike.</summary>
static class Scenes
{
    /// <summary>The realistic single-player mode, no binoculars or weather station built yet.</summary>
    public static void Offline()
    {
        GameSettings.IsArcade = false;
        GameSettings.IsNetwork = false;
        WeaponState.Binocularis = null;
        WeaponState.Meteostation = null;
    }

    public static ILocalization L { get { return LocalizationManager.Instance.LocalizationCollection; } }

    public static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    public static void Seconds(float seconds) { EngineHost.Frames(Mathf.RoundToInt(seconds * 10f), 0.1f); }

    public static MessageWND[] Dialogs() { return UnityEngine.Object.FindObjectsOfType<MessageWND>(); }

    public static T Ui<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform);
        return go;
    }

    public static GameObject Child(GameObject parent, string name, Vector3 at)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = at;
        return child;
    }

    /// <summary>The component on a new object, its UI fields bound to children named after them, as the scene holds them.</summary>
    public static T Screen<T>() where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        var c = go.AddComponent<T>();
        for (var t = typeof(T); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.FieldType.Namespace == "UnityEngine.UI" && f.GetValue(c) == null)
                    f.SetValue(c, Child(go, f.Name, f.FieldType).GetComponent(f.FieldType));
        return c;
    }

    /// <summary>The loadout's list of rifles (or of devices) as the Ammunition scene holds it, its two panels dropping onto the slots.</summary>
    public static AmmoPanel Loadout(bool devices, CurrentRifle slot = null, CurrentRifle slot2 = null)
    {
        var panel = Screen<AmmoPanel>();
        panel.IsAmo = devices;
        foreach (var i in new[] { 1, 2 })
        {
            var pan = Child(panel.gameObject, "Pan" + i, typeof(RectTransform)).AddComponent<PanMove>();
            pan.AmmoPanel = panel;
            pan.IsAmmo = devices;
            pan.CurrentRifleScript = slot;
            pan.CurrentRifleScript2 = slot2;
            pan.FixedLocalPosition = new Vector2(300f, 0f);
            pan.FixedLocalPosition2 = new Vector2(300f, -200f);
            if (i == 1) panel.PanMove1 = pan; else panel.PanMove2 = pan;
        }
        return panel;
    }

    /// <summary>A serialized field of the component (or of its base class) set as the scene holds it.</summary>
    public static void Serialized(Component c, string field, object value)
    {
        var t = c.GetType();
        while (t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic) == null) t = t.BaseType;
        t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, value);
    }

    /// <summary>The player and his HUD as a level's scene holds them, with the loadout the menu saved, after his first
    /// frames (the second starts what his Start instantiated: the rifle, its flash).</summary>
    public static FirstPersonSniper StartPlayer(string loadout, int frames = 1)
    {
        PlayerPrefs.SetString("PlayerAmmunition", loadout);
        new PlayerAmmunitionPrefs().Load();

        var player = new GameObject("Player") { tag = "Player", layer = LayerMask.NameToLayer("Player") };
        var fps = player.AddComponent<FirstPersonSniper>();
        fps.SniperCharacter = player.AddComponent<SniperFirstPersonCharacter>();
        var walk = player.AddComponent<SniperOnWalk>();
        walk.CharacterController = player.GetComponent<CharacterController>();
        walk.CharacterController.height = 1.8f;
        Ground();
        walk.Trigger = player.AddComponent<BoxCollider>();
        var common = new GameObject("FPSCommonComponents").transform;
        common.SetParent(player.transform, false);
        var camera = Ui<Camera>("Main Camera", common);
        camera.tag = "MainCamera";
        fps.Aim = camera.gameObject.AddComponent<OnAim>();

        var hud = new GameObject("HUD").transform;
        fps.FireInit = Ui<ShotInit>("Fire", Ui<Canvas>("FireCanvas", hud).transform);
        fps.FireInit.ImageComponent = fps.FireInit.gameObject.AddComponent<Image>();
        fps.FireComponent = fps.FireInit.gameObject;
        fps.LeftTouchPad = Ui<SniperTouchPad>("LeftPad", hud);
        fps.RightTouchPad = Ui<SniperTouchPad>("RightPad", hud);
        fps.RifleToggle = Ui<Toggle>("RifleToggle", hud);
        fps.BinocleToggle = Ui<Toggle>("BinocleToggle", hud);
        fps.MeteoToggle = Ui<Toggle>("MeteoToggle", hud);
        fps.SkopeButton = Ui<Button>("Scope", hud);
        fps.SkopeImageComponent = fps.SkopeButton.gameObject.AddComponent<Image>();
        fps.DropTableImageComponent = Ui<Image>("DropTable", hud);
        fps.LightImageComponent = Ui<Image>("Light", hud);
        fps.ModeImageComponent = Ui<Image>("Mode", hud);
        fps.ZoomTextComponent = Ui<Text>("Text", Ui<Image>("Zoom", hud).transform);
        fps.ZoomButtonComponent = fps.ZoomTextComponent.transform.parent.gameObject;
        fps.AutoImageComponent = Ui<Image>("Auto", hud);
        fps.AutoButtonComponent = fps.AutoImageComponent.gameObject;
        fps.AutocorrectionImageComponent = Ui<Image>("Autocorrection", hud);
        fps.AutocorrectionButtonComponent = fps.AutocorrectionImageComponent.gameObject;
        fps.SpeedTextComponent = Ui<Text>("Speed", hud);
        fps.RangeTextComponent = Ui<Text>("Range", hud);

        var correctors = new GameObject("Correctors").transform;
        correctors.SetParent(hud, false);
        fps.LeftRamkaTextComponent = Ui<Text>("Text", Ui<Image>("LeftRamka", correctors).transform);
        fps.RigthRamkaTextComponent = Ui<Text>("Text", Ui<Image>("RigthRamka", correctors).transform);
        fps.Aim.LeftRamkaComponent = fps.LeftRamkaComponent = fps.LeftRamkaTextComponent.transform.parent.gameObject;
        fps.Aim.RigthRamkaComponent = fps.RigthRamkaComponent = fps.RigthRamkaTextComponent.transform.parent.gameObject;
        var vertical = Ui<VarticalCorrect>("CorrectorVer", correctors);
        vertical.tag = "WheelVerticalPanel";
        vertical.gameObject.AddComponent<AudioSource>();
        vertical.TextField = fps.LeftRamkaTextComponent;
        var horizontal = Ui<HorizontalCorrect>("CorrectorHor", correctors);
        horizontal.tag = "WheelHorizontalPanel";
        horizontal.gameObject.AddComponent<AudioSource>();
        horizontal.TextField = fps.RigthRamkaTextComponent;

        fps.TargetDirection = Ui<MiniMap>("TargetDirection", hud);
        fps.TargetDirection.OffScreenSprite = Ui<Image>("Arrow", fps.TargetDirection.transform);

        EngineHost.Frames(frames);
        return fps;
    }

    /// <summary>The level's ground, at the feet of a player standing at height 0, 1.8 m tall.</summary>
    public static void Ground()
    {
        var ground = new GameObject("Ground").AddComponent<BoxCollider>();
        ground.center = new Vector3(0f, -5.9f, 0f);
        ground.size = new Vector3(4000f, 10f, 4000f);
    }

    public static Animator Arms() { return GameObject.FindGameObjectWithTag("Rifle").transform.GetChild(0).GetComponent<Animator>(); }

    /// <summary>When the rifle's animator takes the shot, the engine plays the shot clip and calls its events.</summary>
    public static void ShotClip()
    {
        if (Arms().GetBool("IsShot"))
        {
            Arms().SendMessage("Shot");
            Arms().SendMessage("ShotEnd");
        }
    }

    /// <summary>One press and release of the fire button, the shot clip, then the bullet flies.</summary>
    public static void Fire(FirstPersonSniper fps, int frames = 40)
    {
        fps.FireInit.ClickDown();
        fps.FireInit.ClickUp();
        ShotClip();
        EngineHost.Frames(frames);
    }

    /// <summary>The level's wind zone, with WindInit.</summary>
    public static WindInit Wind(string name = "WindZone")
    {
        var zone = new GameObject(name);
        zone.AddComponent<WindZone>();
        return zone.AddComponent<WindInit>();
    }

    // An enemy as a scene holds it: the root tagged EnemySoldier with its script, animation, sound,
    // body and points, the ragdoll bone "Head" that takes the hits, the gun with its "bullet_trace",
    // and a route for those who run one.
    public static T Soldier<T>(string name, Vector3 at) where T : Component { return (T)Soldier(typeof(T), name, at); }

    public static Component Soldier(Type kind, string name, Vector3 at)
    {
        var root = new GameObject(name) { tag = "EnemySoldier" };
        root.transform.position = at;
        if (kind == typeof(Soldier2AnimationScript) || kind == typeof(PlayerControlScript))
            root.AddComponent<Animator>();
        else
            root.AddComponent<Animation>();
        root.AddComponent<AudioSource>();
        root.AddComponent<Rigidbody>();
        root.AddComponent<Points>().Point = 40;
        var head = Child(root, "Head", new Vector3(0f, 1.7f, 0f));
        head.AddComponent<SphereCollider>().radius = 0.15f;
        head.AddComponent<Rigidbody>();
        head.AddComponent<CollisionDetectorScript>().CollisionType = CollisionObjectType.Ragdoll;
        var gun = Child(root, "Gun", new Vector3(0f, 1.4f, 0.6f));
        gun.AddComponent<GunShot>();
        Child(gun, "bullet_trace", Vector3.zero).AddComponent<ParticleSystem>();
        var script = root.AddComponent(kind);
        var route = new List<Vector3> { at, at + new Vector3(30f, 0f, 0f) };
        if (script is RunAnimationScript runner) runner.RunPoints = route;
        if (script is SniperRunScript sniper) sniper.RunPoints = route;
        if (script is WalkSoldierAnimation walker) walker.RunPoints = route;
        return script;
    }

    // A shot delivered as the game's shooter delivers it: the hit goes by "TargetDestroy" to the
    // struck body's CollisionDetectorScript.
    public static CollisionDetectorScript.HitInfo Shoot(GameObject enemy, string head = "Head")
    {
        var at = enemy.transform.Find(head);
        Assert.True(Physics.Raycast(at.position + Vector3.up, Vector3.down, out RaycastHit hit));
        var info = new CollisionDetectorScript.HitInfo { RaycastHit = hit, Direction = Vector3.down, Eneregy = 3000f };
        hit.rigidbody.transform.SendMessage("TargetDestroy", info, SendMessageOptions.DontRequireReceiver);
        return info;
    }

    public static GameObject[] Alive()
    {
        return GameObject.FindGameObjectsWithTag("EnemySoldier").Where(e => !Level.TargetsInfo.ContainsKey(e.transform.GetInstanceID())).ToArray();
    }

    // The level's object as its scene holds it: the terrain, with its sound.
    public static T Battle<T>() where T : LevelSettingsBase { return (T)Battle(typeof(T)); }

    public static LevelSettingsBase Battle(Type kind)
    {
        var terrain = new GameObject("Terrain");
        terrain.AddComponent<Terrain>();
        terrain.AddComponent<AudioSource>();
        var level = (LevelSettingsBase)terrain.AddComponent(kind);
        level.LevelExpiredTime = 15f;
        return level;
    }
}
