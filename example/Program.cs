// The host example: it plays the engine's part for the game's first screen, the loadout
// ("Ammunition"), builds that screen's objects with the game's own classes as its scene holds them,
// runs frames and prints what the screen's texts show. No game logic lives here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each helper returns the component it made, so Main can hand the slots to the panels before any
/// frame runs.
/// </summary>
static class Program
{
    // A screen object with the game's component; its UI fields bound to child objects, as the scene binds them.
    static T Screen<T>(string name) where T : Component
    {
        var component = new GameObject(name).AddComponent<T>();
        // DeclaredOnly returns only a type's own fields, so the loop climbs the base types to
        // reach UI fields that base classes declare, private ones included, and stops at
        // MonoBehaviour. A field whose type is in UnityEngine.UI and is still null gets a child
        // object named after the field, carrying that type, and is bound to that component. Fields
        // already set are kept.
        for (var t = typeof(T); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.FieldType.Namespace == "UnityEngine.UI" && f.GetValue(component) == null)
                    f.SetValue(component, Child(component.gameObject, f.Name, f.FieldType).GetComponent(f.FieldType));
        return component;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        // The child carries the given components and hangs under parent, so each UI part sits
        // below the screen object that owns it.
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static CurrentRifle Slot(CurrentRifle.TypeWindow window)
    {
        // The object's name is the window's enum name plus "Slot", so Rifle gives "RifleSlot".
        var slot = Screen<CurrentRifle>(window + "Slot");
        slot.CurrentWindow = window;
        slot.CarctridgeButton = Child(slot.gameObject, "CarctridgeButton");
        return slot;
    }

    static AmmoPanel Panel(string name, bool devices, CurrentRifle slot, CurrentRifle slot2 = null)
    {
        var panel = Screen<AmmoPanel>(name);
        // IsAmo is false for the rifle panel and true for the device panel, and Pan passes the
        // same flag to both pans.
        panel.IsAmo = devices;
        panel.PanMove1 = Pan(panel, devices, slot, slot2, "Pan1");
        panel.PanMove2 = Pan(panel, devices, slot, slot2, "Pan2");
        return panel;
    }

    static PanMove Pan(AmmoPanel panel, bool devices, CurrentRifle slot, CurrentRifle slot2, string name)
    {
        var pan = Child(panel.gameObject, name, typeof(RectTransform)).AddComponent<PanMove>();
        pan.AmmoPanel = panel;
        pan.IsAmmo = devices;
        pan.CurrentRifleScript = slot;
        // slot2 is null for the rifle panel, which has one slot. The device panel passes
        // binoculars and meteo.
        pan.CurrentRifleScript2 = slot2;
        return pan;
    }

    static void Main()
    {
        Console.WriteLine("Saved data: " + Application.persistentDataPath);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Ammunition");
        var button = new GameObject("MainButton", typeof(Button), typeof(ButtonScript));
        Child(button, "Unavailable", typeof(Image));
        var rifle = Slot(CurrentRifle.TypeWindow.Rifle);
        var binoculars = Slot(CurrentRifle.TypeWindow.Binoculars);
        var meteo = Slot(CurrentRifle.TypeWindow.Meteo);
        var rifles = Panel("RiflePanel", false, rifle);
        var devices = Panel("DevicePanel", true, binoculars, meteo);
        EngineHost.Frames(3);

        Console.WriteLine("Rifle:      " + rifle.TextRifle11.text);
        // Each pair is a label text and its value text from the rifle slot, printed as "label:
        // value".
        foreach (var (label, value) in new[] { (rifle.TextRifle2, rifle.TextRifle21), (rifle.TextRifle3, rifle.TextRifle31),
            (rifle.TextRifle4, rifle.TextRifle41), (rifle.TextRifle5, rifle.TextRifle51), (rifle.TextRifle6, rifle.TextRifle61),
            (rifle.TextRifle7, rifle.TextRifle71) })
            Console.WriteLine("  " + label.text + ": " + value.text);
        Console.WriteLine(binoculars.TextRifle9.text + ": " + binoculars.TextRifle91.text);
        Console.WriteLine(meteo.TextRifle10.text + ": " + meteo.TextRifle101.text);
        Console.WriteLine("Other rifles owned:  " + Listed(rifles));
        Console.WriteLine("Other devices owned: " + Listed(devices));
        // Unity writes the player's prefs when the application quits.
        PlayerPrefs.Save();
    }

    static string Listed(AmmoPanel panel)
    {
        // Only the panel's two text fields are read, and empty ones are dropped.
        var shown = new[] { panel.Text1.text, panel.Text2.text }.Where(t => t != "").ToArray();
        // ", ..." is added when Weapons holds more entries than texts shown. For example, texts
        // "A" and "" with three weapons give "A, ...", and two empty texts give "-".
        return shown.Length == 0 ? "-" : string.Join(", ", shown) + (panel.Weapons.Count > shown.Length ? ", ..." : "");
    }
}
