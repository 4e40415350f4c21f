/// <summary>
/// Holds one int cartridge count per field, which PlayerPrefsAmmo saves, loads, and reads or
/// changes by rifle or purchase name.
/// </summary>
public class CartridgeAmmo
{
    public int Ammo762 { get; set; }

    public int Ammo762_308 { get; set; }

    public int Ammo762_300WM { get; set; }

    public int Ammo86 { get; set; }

    public int Ammo86_338 { get; set; }

    public int Ammo9 { get; set; }

    public int Ammo127 { get; set; }
}
