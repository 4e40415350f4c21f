/*
 * Saves and loads a CartridgeAmmo under a caller-chosen PlayerPrefs key as seven
 * semicolon-separated integers. It maps a purchase name, or the rifle in
 * WeaponState.CurrentRifleType, onto one field to read, add to or set a count. Several rifles
 * share a field, so changing the count for one changes it for the others. GetHappyCartidges gives
 * a top-up amount for the current rifle when its count is low. The methods that change counts
 * alter the passed object and return that same instance.
 */
using System;
using UnityEngine;

public class PlayerPrefsAmmo
{
    public void Save(string prefKey, CartridgeAmmo res)
    {
        // The stored order is 762, 308, 86, 338, 9, 127, 300WM, which differs from the declaration
        // order in CartridgeAmmo. Load reads the same positions, so both must change together, and
        // new fields go at the end.
        string strData = res.Ammo762 + ";" + res.Ammo762_308 + ";" + res.Ammo86 +
            ";" + res.Ammo86_338 + ";" + res.Ammo9 + ";" + res.Ammo127 + ";" + res.Ammo762_300WM;
        try
        {
            PlayerPrefs.SetString(prefKey, strData);
        }
        catch (Exception)
        { }
    }

    public CartridgeAmmo Load(string prefKey)
    {
        // A missing key yields the starting stock without saving it, so each Load returns a fresh
        // default object until Save is called.
        if (!PlayerPrefs.HasKey(prefKey))
            return new CartridgeAmmo { Ammo762 = 30, Ammo762_308 = 140, Ammo86 = 20, Ammo86_338 = 60, Ammo9 = 60, Ammo127 = 20, Ammo762_300WM = 60 };

        string data = PlayerPrefs.GetString(prefKey);
        // Fields start at 0, so any field past the stored count, or after a failed parse, stays 0.
        // For example, "5;7" gives Ammo762 5, Ammo762_308 7 and zero for the rest. An empty stored
        // string throws on the first Convert.ToInt32, and every field stays 0.
        CartridgeAmmo ammo = new CartridgeAmmo();
        try
        {
            string[] values = data.Split(new char[]
            {
                ';'
            });
            if (values.Length >= 1)
            {
                ammo.Ammo762 = Convert.ToInt32(values[0]);
            }
            if (values.Length >= 2)
            {
                ammo.Ammo762_308 = Convert.ToInt32(values[1]);
            }
            if (values.Length >= 3)
            {
                ammo.Ammo86 = Convert.ToInt32(values[2]);
            }
            if (values.Length >= 4)
            {
                ammo.Ammo86_338 = Convert.ToInt32(values[3]);
            }
            if (values.Length >= 5)
            {
                ammo.Ammo9 = Convert.ToInt32(values[4]);
            }
            if (values.Length >= 6)
            {
                ammo.Ammo127 = Convert.ToInt32(values[5]);
            }
            if (values.Length >= 7)
            {
                ammo.Ammo762_300WM = Convert.ToInt32(values[6]);
            }
        }
        catch (Exception)
        { }

        return ammo;
    }

    public int GatCartidgesByPurchasesName(PurchasesName purchasesName, CartridgeAmmo ammunition)
    {
        // Purchase names without a case return 0. This mapping must match
        // AddCurrentWeaponCartidges so that an added count reads back from the same field.
        int num = 0;
        switch (purchasesName)
        {
            case PurchasesName.caliber338_consume:
                num = ammunition.Ammo86_338;
                break;
            case PurchasesName.caliber308_consume:
                num = ammunition.Ammo762_308;
                break;
            case PurchasesName.caliber86_consume:
                num = ammunition.Ammo86;
                break;
            case PurchasesName.caliber762_consume:
                num = ammunition.Ammo762;
                break;
            case PurchasesName.caliber9_consume:
                num = ammunition.Ammo9;
                break;
            case PurchasesName.caliber127_consume:
                num = ammunition.Ammo127;
                break;
            case PurchasesName.caliber300_consume:
                num = ammunition.Ammo762_300WM;
                break;
        }
        return num;
    }

    public CartridgeAmmo AddCurrentWeaponCartidges(PurchasesName purchasesName, CartridgeAmmo ammunition, int cartridges)
    {
        // The passed object is changed in place, and an unmatched purchase name leaves it as it
        // was. For example, caliber308_consume with 10 cartridges raises Ammo762_308 from the
        // default 140 to 150.
        switch (purchasesName)
        {
            case PurchasesName.caliber338_consume:
                ammunition.Ammo86_338 += cartridges;
                break;
            case PurchasesName.caliber308_consume:
                ammunition.Ammo762_308 += cartridges;
                break;
            case PurchasesName.caliber86_consume:
                ammunition.Ammo86 += cartridges;
                break;
            case PurchasesName.caliber762_consume:
                ammunition.Ammo762 += cartridges;
                break;
            case PurchasesName.caliber9_consume:
                ammunition.Ammo9 += cartridges;
                break;
            case PurchasesName.caliber127_consume:
                ammunition.Ammo127 += cartridges;
                break;
            case PurchasesName.caliber300_consume:
                ammunition.Ammo762_300WM += cartridges;
                break;
        }
        return ammunition;
    }

    /// <summary>
    /// The rifle-to-field mapping must stay the same as in GetCurrentWeaponCartidges. Several
    /// rifles share one field, for example VSS and VSK94 both use Ammo9.
    /// </summary>
    public CartridgeAmmo SetCurrentWeaponCartidges(CartridgeAmmo ammunition, int cartridges)
    {
        // A rifle type without a case leaves every field unchanged, and the same instance is
        // returned either way.
        switch (WeaponState.CurrentRifleType)
        {
            case RiflesEnum.ORSIS300:
                ammunition.Ammo762_300WM = cartridges;
                break;
            case RiflesEnum.AWM:
            case RiflesEnum.ORSIS338:
                ammunition.Ammo86_338 = cartridges;
                break;
            case RiflesEnum.M40A5:
            case RiflesEnum.M110SASS:
            case RiflesEnum.ORSIS308:
                ammunition.Ammo762_308 = cartridges;
                break;
            case RiflesEnum.SV98338:
                ammunition.Ammo86 = cartridges;
                break;
            case RiflesEnum.SVD:
            case RiflesEnum.SVU:
            case RiflesEnum.SV98:
                ammunition.Ammo762 = cartridges;
                break;
            case RiflesEnum.VSS:
                ammunition.Ammo9 = cartridges;
                break;
            case RiflesEnum.VSK94:
                ammunition.Ammo9 = cartridges;
                break;
            case RiflesEnum.VSSK:
                ammunition.Ammo127 = cartridges;
                break;
        }
        return ammunition;
    }

    public int GetCurrentWeaponCartidges(CartridgeAmmo ammunition)
    {
        // Rifle types without a case give 0, so a count set for one of them would not read back
        // here.
        int cartridges = 0;
        switch (WeaponState.CurrentRifleType)
        {
            case RiflesEnum.ORSIS300:
                cartridges = ammunition.Ammo762_300WM;
                break;
            case RiflesEnum.AWM:
            case RiflesEnum.ORSIS338:
                cartridges = ammunition.Ammo86_338;
                break;
            case RiflesEnum.M40A5:
            case RiflesEnum.M110SASS:
            case RiflesEnum.ORSIS308:
                cartridges = ammunition.Ammo762_308;
                break;
            case RiflesEnum.SV98338:
                cartridges = ammunition.Ammo86;
                break;
            case RiflesEnum.SVD:
            case RiflesEnum.SVU:
            case RiflesEnum.SV98:
                cartridges = ammunition.Ammo762;
                break;
            case RiflesEnum.VSS:
                cartridges = ammunition.Ammo9;
                break;
            case RiflesEnum.VSK94:
                cartridges = ammunition.Ammo9;
                break;
            case RiflesEnum.VSSK:
                cartridges = ammunition.Ammo127;
                break;
        }
        return cartridges;
    }

    public int GetHappyCartidges(CartridgeAmmo ammunition)
    {
        // Returns the top-up amount only when the current rifle's field is below that amount,
        // otherwise 0. For example, ORSIS300 with 7 in Ammo762_300WM gives 10, and with 10 gives
        // 0. Rifles sharing a field can differ in amount: M40A5 uses 5, while M110SASS and
        // ORSIS308 use 10 on Ammo762_308.
        int result = 0;
        switch (WeaponState.CurrentRifleType)
        {
            case RiflesEnum.M40A5:
                if (ammunition.Ammo762_308 < 5)
                {
                    result = 5;
                }
                break;
            case RiflesEnum.AWM:
                if (ammunition.Ammo86_338 < 5)
                {
                    result = 5;
                }
                break;
            case RiflesEnum.ORSIS300:
                if (ammunition.Ammo762_300WM < 10)
                {
                    result = 10;
                }
                break;
            case RiflesEnum.ORSIS338:
                if (ammunition.Ammo86_338 < 10)
                {
                    result = 10;
                }
                break;
            case RiflesEnum.M110SASS:
            case RiflesEnum.ORSIS308:
                if (ammunition.Ammo762_308 < 10)
                {
                    result = 10;
                }
                break;
            case RiflesEnum.SV98338:
                if (ammunition.Ammo86 < 5)
                {
                    result = 5;
                }
                break;
            case RiflesEnum.SVD:
            case RiflesEnum.SVU:
            case RiflesEnum.SV98:
                if (ammunition.Ammo762 < 5)
                {
                    result = 5;
                }
                break;
            case RiflesEnum.VSS:
            case RiflesEnum.VSK94:
                if (ammunition.Ammo9 < 10)
                {
                    result = 10;
                }
                break;
            case RiflesEnum.VSSK:
                if (ammunition.Ammo127 < 5)
                {
                    result = 5;
                }
                break;
        }
        return result;
    }
}
