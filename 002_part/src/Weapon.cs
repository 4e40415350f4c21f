/*
 * Data for one list entry: its rifle, binoculars or weather type, label, sprite and slot marker.
 */
using UnityEngine;

public class Weapon
{
    public RiflesEnum Rifle { get; set; }

    public BinocularisEnum Binocularis { get; set; }

    public MeteoEnum Meteo { get; set; }

    public string Text { get; set; }

    public Position CurrentPosition { get; set; }

    public Sprite Image { get; set; }
}
