/*
 * Extends IWeapon with the rifle's sight and firing contract. Vertical and horizontal click counts
 * exist in a plain and a Real form, each with Get methods that map a current count to a new one
 * and methods that apply a click step. Shot returns a RifleState. Drop-down tables of
 * BulletSegementPath, one of them named for wind, are stored beside the IShotEnvironment they pair
 * with. Correction maps and auto-correction flags come with fill methods that populate them.
 */
using System.Collections.Generic;
using DecalsUnity;
using UnityEngine;

public interface IConcreteRifle : IWeapon
{
    float Recoil { get; }

    /// <summary>
    /// Settable, so the receiver of shots and mode changes can be replaced at run time.
    /// </summary>
    IGetShotting NetorkShotinProvider { get; set; }
    List<BulletSegementPath[]> LastShoting { get; set; }
    int HorizontalClickCount { get; set; }
    int VerticalClickCount { get; set; }

    int HorizontalClickCountReal { get; set; }
    int VerticalClickCountReal { get; set; }

    Dictionary<int, double> VerticalCorrectionMap { get; set; }
    bool IsMapedVerticalCorrection { get; }

    bool IsAutoCorrectionEnable { get; }
    bool IsAutoCorrectionOn { get; set; }

    void Aim();
    int GetVerticalClick(int currentClick, int click);
    int GetHorizontalClick(int currentClick, int click);
    int GetVerticalClickReal(int currentClick);
    int GetHorizontalClickReal(int currentClick);
    void VerticalClick(int click);
    void HorizontalClick(int click);
    void TriggerClick(float handle);

	RifleState Shot();

    int DropDownTableStep { get; }

    string SniperNote { get; }

    int DropDownTableBeginRange { get; }

    void FillAutoCorrectionInfo();
    void FillVerticalCorrectionMap();

    BulletSegementPath[] DropDownTable { get; set; }
    BulletSegementPath[] DropDownTableWind { get; set; }
    IShotEnvironment DropDownTableEnvironment { get; set; }

    bool IsBigCaliber { get; set; }
}
