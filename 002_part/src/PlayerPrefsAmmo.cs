using System;
using UnityEngine;

/// <summary>
/// Reads and writes ammo counts as one ';'-joined string under a caller-given key. It also maps
/// purchases and rifles to the ammo field they use.
/// </summary>
public class PlayerPrefsAmmo
{
    public void Save(string prefKey, CartridgeAmmo res)
    {
        // The field order here must match the indexes in Load. Reordering it would shift counts
        // between calibers in saved data.
        string strData = res.Ammo762 + ";" + res.Ammo762_308 + ";" + res.Ammo86 +
            ";" + res.Ammo86_338 + ";" + res.Ammo9 + ";" + res.Ammo127 + ";" + res.Ammo762_300WM;
        // A failed write is dropped silently, so the previous value stays stored.
        try
        {
            PlayerPrefs.SetString(prefKey, strData);
        }
        catch (Exception)
        { }
    }

    public CartridgeAmmo Load(string prefKey)
    {
        // First start gives the default stock, for example 30 of Ammo762 and 140 of Ammo762_308.
        if (!PlayerPrefs.HasKey(prefKey))
            return new CartridgeAmmo { Ammo762 = 30, Ammo762_308 = 140, Ammo86 = 20, Ammo86_338 = 60, Ammo9 = 60, Ammo127 = 20, Ammo762_300WM = 60 };

        string data = PlayerPrefs.GetString(prefKey);
        CartridgeAmmo ammo = new CartridgeAmmo();
        try
        {
            string[] array = data.Split(new char[]
            {
                ';'
            });
            // Older strings with fewer fields fill only the leading fields, and the rest stay 0.
            if (array.Length >= 1)
            {
                ammo.Ammo762 = Convert.ToInt32(array[0]);
            }
            if (array.Length >= 2)
            {
                ammo.Ammo762_308 = Convert.ToInt32(array[1]);
            }
            if (array.Length >= 3)
            {
                ammo.Ammo86 = Convert.ToInt32(array[2]);
            }
            if (array.Length >= 4)
            {
                ammo.Ammo86_338 = Convert.ToInt32(array[3]);
            }
            if (array.Length >= 5)
            {
                ammo.Ammo9 = Convert.ToInt32(array[4]);
            }
            if (array.Length >= 6)
            {
                ammo.Ammo127 = Convert.ToInt32(array[5]);
            }
            if (array.Length >= 7)
            {
                ammo.Ammo762_300WM = Convert.ToInt32(array[6]);
            }
        }
        catch (Exception)
        { }

        return ammo;
    }

    /// <summary>
    /// Returns 0 for a purchase that maps to no ammo field.
    /// </summary>
    public int GatCartidgesByPurchasesName(PurchasesName purchasesName, CartridgeAmmo ammunition)
    {
        int num = 0;
        switch (purchasesName)
        {
            case PurchasesName.BulletPistol:
                num = ammunition.Ammo86_338;
                break;
            case PurchasesName.PistolAmmo:
                num = ammunition.Ammo762_308;
                break;
            case PurchasesName.AmmunitionPack:
                num = ammunition.Ammo86;
                break;
            case PurchasesName.AmmoBoxLargeCaliber:
                num = ammunition.Ammo762;
                break;
            case PurchasesName.BulletRifle:
                num = ammunition.Ammo9;
                break;
            case PurchasesName.BulletBigRifle:
                num = ammunition.Ammo127;
                break;
            case PurchasesName.BulletBigRifleNew:
                num = ammunition.Ammo762_300WM;
                break;
        }
        return num;
    }

    /// <summary>
    /// Changes the passed object in place and returns the same instance. An unmapped purchase adds
    /// nothing.
    /// </summary>
    public CartridgeAmmo AddCurrentWeaponCartidges(PurchasesName purchasesName, CartridgeAmmo ammunition, int cartridges)
    {
        switch (purchasesName)
        {
            case PurchasesName.BulletPistol:
                ammunition.Ammo86_338 += cartridges;
                break;
            case PurchasesName.PistolAmmo:
                ammunition.Ammo762_308 += cartridges;
                break;
            case PurchasesName.AmmunitionPack:
                ammunition.Ammo86 += cartridges;
                break;
            case PurchasesName.AmmoBoxLargeCaliber:
                ammunition.Ammo762 += cartridges;
                break;
            case PurchasesName.BulletRifle:
                ammunition.Ammo9 += cartridges;
                break;
            case PurchasesName.BulletBigRifle:
                ammunition.Ammo127 += cartridges;
                break;
            case PurchasesName.BulletBigRifleNew:
                ammunition.Ammo762_300WM += cartridges;
                break;
        }
        return ammunition;
    }

    /// <summary>
    /// The rifle-to-field mapping must stay the same as in GetCurrentWeaponCartidges. Several
    /// rifles share one field, for example Klin9 and Saiga9 both use Ammo9.
    /// </summary>
    public CartridgeAmmo SetCurrentWeaponCartidges(CartridgeAmmo ammunition, int cartridges)
    {
        switch (WeaponState.CurrentRifleType)
        {
            case RiflesEnum.Desert7_62:
                ammunition.Ammo762_300WM = cartridges;
                break;
            case RiflesEnum.Mad6_8:
            case RiflesEnum.Southwind9_3:
                ammunition.Ammo86_338 = cartridges;
                break;
            case RiflesEnum.Eagle7_62:
            case RiflesEnum.Bavaria7_62:
            case RiflesEnum.Taurus7_62:
                ammunition.Ammo762_308 = cartridges;
                break;
            case RiflesEnum.MP5k9:
                ammunition.Ammo86 = cartridges;
                break;
            case RiflesEnum.AKM7_62:
            case RiflesEnum.Bristol5_45:
            case RiflesEnum.Bulldog5_45:
                ammunition.Ammo762 = cartridges;
                break;
            case RiflesEnum.Klin9:
                ammunition.Ammo9 = cartridges;
                break;
            case RiflesEnum.Saiga9:
                ammunition.Ammo9 = cartridges;
                break;
            case RiflesEnum.Tiger12:
                ammunition.Ammo127 = cartridges;
                break;
        }
        return ammunition;
    }

    public int GetCurrentWeaponCartidges(CartridgeAmmo ammunition)
    {
        int num = 0;
        switch (WeaponState.CurrentRifleType)
        {
            case RiflesEnum.Desert7_62:
                num = ammunition.Ammo762_300WM;
                break;
            case RiflesEnum.Mad6_8:
            case RiflesEnum.Southwind9_3:
                num = ammunition.Ammo86_338;
                break;
            case RiflesEnum.Eagle7_62:
            case RiflesEnum.Bavaria7_62:
            case RiflesEnum.Taurus7_62:
                num = ammunition.Ammo762_308;
                break;
            case RiflesEnum.MP5k9:
                num = ammunition.Ammo86;
                break;
            case RiflesEnum.AKM7_62:
            case RiflesEnum.Bristol5_45:
            case RiflesEnum.Bulldog5_45:
                num = ammunition.Ammo762;
                break;
            case RiflesEnum.Klin9:
                num = ammunition.Ammo9;
                break;
            case RiflesEnum.Saiga9:
                num = ammunition.Ammo9;
                break;
            case RiflesEnum.Tiger12:
                num = ammunition.Ammo127;
                break;
        }
        return num;
    }

    /// <summary>
    /// Returns a top-up amount only when the current rifle's stock is below its threshold, for
    /// example 3 rounds of Ammo9 gives 10. Otherwise it returns 0.
    /// </summary>
    public int GetHappyCartidges(CartridgeAmmo ammunition)
    {
        int result = 0;
        switch (WeaponState.CurrentRifleType)
        {
            case RiflesEnum.Eagle7_62:
                if (ammunition.Ammo762_308 < 5)
                {
                    result = 5;
                }
                break;
            case RiflesEnum.Mad6_8:
                if (ammunition.Ammo86_338 < 5)
                {
                    result = 5;
                }
                break;
            case RiflesEnum.Desert7_62:
                if (ammunition.Ammo762_300WM < 10)
                {
                    result = 10;
                }
                break;
            case RiflesEnum.Southwind9_3:
                if (ammunition.Ammo86_338 < 10)
                {
                    result = 10;
                }
                break;
            case RiflesEnum.Bavaria7_62:
            case RiflesEnum.Taurus7_62:
                if (ammunition.Ammo762_308 < 10)
                {
                    result = 10;
                }
                break;
            case RiflesEnum.MP5k9:
                if (ammunition.Ammo86 < 5)
                {
                    result = 5;
                }
                break;
            case RiflesEnum.AKM7_62:
            case RiflesEnum.Bristol5_45:
            case RiflesEnum.Bulldog5_45:
                if (ammunition.Ammo762 < 5)
                {
                    result = 5;
                }
                break;
            case RiflesEnum.Klin9:
            case RiflesEnum.Saiga9:
                if (ammunition.Ammo9 < 10)
                {
                    result = 10;
                }
                break;
            case RiflesEnum.Tiger12:
                if (ammunition.Ammo127 < 5)
                {
                    result = 5;
                }
                break;
        }
        return result;
    }
}
