using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The ballistics, the rifles' tables and turrets, and the localization.</summary>
public class CoreTests : SceneTest
{
    public CoreTests()
    {
        WeaponState.Environment = new BaseEnvironment();
        // The rifles turn their turret wheels, found by tag, as the level's scene holds them.
        new GameObject("WheelVertical").tag = "WheelVertical";
        new GameObject("WheelHorizontal").tag = "WheelHorizontal";
    }

    static BulletSegementPath At(BulletSegementPath[] path, float range)
    {
        return path.First(p => p.Point.z >= range);
    }

    [Fact]
    public void Shot_path_drops_with_range_drifts_with_cross_wind_and_crosses_the_sight_near_zero()
    {
        var svd = new SVDRifle();
        var calm = Ballistic.CalculateBallisticForShot(svd.Bullet, svd, WeaponState.Environment, Vector3.zero, Vector3.forward);
        Assert.True(At(calm, 600).Point.y < At(calm, 300).Point.y);
        Assert.True(At(calm, 300).Point.y < At(calm, 100).Point.y);

        var windy = new BaseEnvironment { SpeedWindVector = new Vector3(5f, 0f, 0f), SpeedWind = 5 };
        var drifted = Ballistic.CalculateBallisticForShot(svd.Bullet, svd, windy, Vector3.zero, Vector3.forward);
        Assert.True(Mathf.Abs(At(drifted, 600).Point.x - At(calm, 600).Point.x) > 0.1f);

        // The SV98 is zeroed at 300 m: the path rises above the sight line and comes back to it there.
        var sv98 = new SV98Rifle();
        var zeroed = Ballistic.CalculateBallisticForShot(sv98.Bullet, sv98, WeaponState.Environment, Vector3.zero, Vector3.forward);
        Assert.True(At(zeroed, 150).Point.y > 0.1f);
        Assert.InRange(At(zeroed, 300).Point.y, -0.02f, 0.02f);
        Assert.True(At(zeroed, 600).Point.y < -1f);
    }

    [Fact]
    public void Rifle_constructors_fill_their_tables_from_the_ballistics()
    {
        var svd = new SVDRifle();
        Assert.Equal(1799, svd.DropDownTable.Length);
        // The table with a 5 m/s wind drifts more than the calm one.
        Assert.True(Mathf.Abs(svd.DropDownTableWind[599].Point.x) > Mathf.Abs(svd.DropDownTable[599].Point.x));
        // The SVD family reads its lower clicks through the map built from the table.
        Assert.Equal(svd.DropDownTable[99].VClick, svd.VerticalCorrectionMap[1]);

        var sv98 = new SV98Rifle();
        Assert.Equal(15, sv98.CurrentIncreaseRateToCorrection.Count);
        Assert.Equal(sv98.DropDownTable[999].VClick, sv98.CurrentIncreaseRateToCorrection[10.0f]);
        // A rifle with no auto-correction table fills none.
        Assert.Null(svd.CurrentIncreaseRateToCorrection);
    }

    static int[] Clicks(Action<int> click, Func<int> count, int step, int times)
    {
        return Enumerable.Range(0, times).Select(_ => { click(step); return count(); }).ToArray();
    }

    [Fact]
    public void Scope_turrets_step_by_each_rifles_rule_and_stop_at_its_limits()
    {
        // SVD: the first vertical steps skip the odd clicks, no click goes below zero.
        var svd = new SVDRifle();
        Assert.Equal(new[] { 2, 4, 6, 7 }, Clicks(svd.VerticalClick, () => svd.VerticalClickCount, 1, 4));
        Assert.Equal(new[] { 6, 4, 2, 0, 0 }, Clicks(svd.VerticalClick, () => svd.VerticalClickCount, -1, 5));
        Assert.Equal(svd.MaxVerticalClick, Clicks(svd.VerticalClick, () => svd.VerticalClickCount, 1, 40).Last());

        // AWM: linear, symmetric limits.
        var awm = new AWMRifle();
        Assert.Equal(new[] { -1, -2 }, Clicks(awm.VerticalClick, () => awm.VerticalClickCount, -1, 2));
        Assert.Equal(-awm.MaxVerticalClick, Clicks(awm.VerticalClick, () => awm.VerticalClickCount, -1, 2000).Last());
        Assert.Equal(awm.MaxHorizontalClick, Clicks(awm.HorizontalClick, () => awm.HorizontalClickCount, 1, 1000).Last());

        // VSK-94: vertical clicks from zero up to the last key of its map.
        var vsk = new VSK94Rifle();
        Assert.Equal(0, Clicks(vsk.VerticalClick, () => vsk.VerticalClickCount, -1, 3).Last());
        Assert.Equal(vsk.MaxVerticalClick, Clicks(vsk.VerticalClick, () => vsk.VerticalClickCount, 1, 100).Last());

        // ORSIS: the click is subtracted, and repeated clicks hold the limits on both sides.
        foreach (var orsis in new ORSIS338Rifle[] { new ORSIS338Rifle(), new ORSIS308Rifle(), new ORSIS300Rifle() })
        {
            Assert.Equal(new[] { -1, -2 }, Clicks(orsis.VerticalClick, () => orsis.VerticalClickCount, 1, 2));
            Assert.Equal(-orsis.MaxVerticalClick, Clicks(orsis.VerticalClick, () => orsis.VerticalClickCount, 1, 1000).Last());
            Assert.Equal(orsis.MaxVerticalClick, Clicks(orsis.VerticalClick, () => orsis.VerticalClickCount, -1, 2000).Last());
            Assert.Equal(-orsis.MaxHorizontalClick, Clicks(orsis.HorizontalClick, () => orsis.HorizontalClickCount, 1, 1000).Last());
            Assert.Equal(orsis.MaxHorizontalClick, Clicks(orsis.HorizontalClick, () => orsis.HorizontalClickCount, -1, 2000).Last());
        }
    }

    [Fact]
    public void Localization_follows_the_system_language_russian_or_else_english()
    {
        var cached = typeof(LocalizationManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
        var saved = Environment.GetEnvironmentVariable("LANGUAGE");
        try
        {
            Environment.SetEnvironmentVariable("LANGUAGE", "ru_RU");
            cached.SetValue(null, null);
            Assert.IsType<RuLocalization>(LocalizationManager.Instance.LocalizationCollection);
            Assert.Equal("Ru", LocalizationManager.Instance.LanguageCode);

            Environment.SetEnvironmentVariable("LANGUAGE", "de_DE");
            cached.SetValue(null, null);
            Assert.IsType<EngLocalization>(LocalizationManager.Instance.LocalizationCollection);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANGUAGE", saved);
            cached.SetValue(null, null);
        }
    }
}
