/*
 * Supplies English text through ILocalization as numbered, read-only string properties. Each
 * getter returns a fixed literal, with no state, lookup or formatting, so what a number means
 * depends only on where callers read it. Some values are asset paths under Textures rather than
 * display text. Some are fragments with leading or trailing spaces meant to be joined with other
 * text. Several different numbers hold identical text.
 */
using System;
using UnityEngine;

public class EngLocalization : ILocalization
{
	/// <summary>
	/// This group holds the leave-battle confirmation dialog: title text, question, caption, and
	/// the confirm and cancel buttons.
	/// </summary>
	public string String1 => "Leave the battle";
	public string String2 => "Are you shure?";
	public string String3 => "Confirmation";
	public string String4 => "Yes";
	public string String5 => "Cancel";
	/// <summary>
	/// These are settings menu labels.
	/// </summary>
	public string String6 => "Settings";
	public string String7 => "Skope camera";
	public string String8 => "Draw the details";
	public string String9 => "Quality";
	/// <summary>
	/// These are ballistic table headers. Strings 12 and 13 end with a space, so anything appended
	/// to them stays separated.
	/// </summary>
	public string String10 => "Ballistic table";
	public string String11 => "Zero distance";
	public string String12 => "Cartridge ";
	public string String13 => "Range, m ";
	/// <summary>
	/// The wind column label names 5 m/s, the same speed AWMRifle uses when it builds its wind
	/// table.
	/// </summary>
	public string String14 => "Drop, sm(click)";
	public string String15 => "Wind 5m/s, sm(click)";
	public string String16 => "Deflection 5km/h, sm(click)";
	public string String17 => "Derivation, sm(click)";
    public string String18 => "Close";
	public string String19 => "Including wind";
    /// <summary>
    /// These label firing positions by target height. Strings 200 to 202 add further positions by
    /// distance.
    /// </summary>
    public string String20 => "Position 1 (1.5м targets)";
    public string String21 => "Position 2 (1.7м targets)";
    public string String22 => "The weather station is missing.";

    public string String23 => "Research";
    public string String24 => "Start a new research?";
    public string String25 => "Weapon information";

    /// <summary>
    /// These are weapon display names, and the matching long descriptions follow in 33 to 35.
    /// Strings 43/44, 64/65 and 187/188 each pair a name with its description.
    /// </summary>
    public string String26 => "VSK-94";
    public string String27 => "SVD(Dragunov)";
    public string String28 => "OTs-03 SVU";
    public string String29 => "VKS/VSSK Vychlop";
    public string String30 => "SV-98";
    public string String31 => "М110 SASS";
    public string String32 => "VSS(Vintorez)";
    /// <summary>
    /// These are long weapon descriptions shown as single strings. They carry the caliber, sight,
    /// click value, range, capacity and accuracy as plain text, so no figure here is read back as a
    /// number.
    /// </summary>
    public string String33 => "DRAGUNOV SNIPER RIFLE. Caliber - 7.62x54 mm (7Н1), optical sight - PSO-1 4x, click(vertical correct) 50 meters(the first three clicks - 100 meters), click(horizontal correct) 1.00 thousandth of the distance, effective range - 700-800 m, maximum range - 1300 m, magazine capacity - 10, accuracy - 1.04 MOA.";
    public string String34 => "M110 SEMI AUTOMATIC SNIPER SYSTEM. Caliber - 7.62x51 mm (M118LR), optical sight - Leupold Mark 4 3.5-10X LR/T Mil-DOT (sight reticle in the first focal plane), click 1/4 MAO, effective range - 700-800 m, magazine capacity - 20, accuracy - 1.27 MOA, zero - 100 m.";
    public string String35 => "Sniper rifle SV-98. Caliber - 7.62х54 мм (7Н1), optical sight - 1p69 3-10Х magnification range (sight reticle in the first focal plane), click 0.25 thousandth, effective range - 1000 m, magazine capacity - 10, accuracy - 0.6 MOA, zero - 300 m";
    /// <summary>
    /// These are shop confirmation and equipment names, and strings 41 and 42 describe the two
    /// weather station versions named in 39 and 40.
    /// </summary>
    public string String36 => "Buy";
    public string String37 => "Do you really want to purchase this?";
    public string String38 => "Rangefinder binoculars 8x12";
	public string String39 => "Meteo-1M";
    public string String40 => "Meteo-2M";
    public string String41 => "Weather station. Shows the wind speed, relative humidity, barometric pressure and temperature.";
    public string String42 => "Weather station with integrated ballistic calculator. Shows the wind speed, relative humidity, barometric pressure, temperature and ballistic corrections for current rifle.";
    public string String43 => "SV-98-338";
    public string String44 => "Sniper rifle SV-98-338. Caliber - 8,6х70 mm (СЦ-152), optical sight - 1p69 3-10Х magnification range (sight reticle in the first focal plane), click 0.25 thousandth of the distance, effective range - 1300 m, magazine capacity - 5, accuracy - 0.6 MOA, zero - 300 m";
    /// <summary>
    /// These are menu, section and category labels for the research and shop screens.
    /// </summary>
    public string String45 => "Battle";
    public string String46 => "Equipment";
    /// <summary>
    /// Strings 47 and 48 are texture paths, not display text. Changing them changes which asset
    /// path a caller receives.
    /// </summary>
    public string String47 => "Textures/WeaponsText";
    public string String48 => "Textures/AmmunitionText";
    public string String49 => "Research and shop";
    public string String50 => "reseached";
    public string String51 => "not reseached";
    public string String52 => "Binoculars";
    public string String53 => "Meteostation";
    public string String54 => "Weapon";
    public string String55 => "Caliber";
    public string String56 => "Range";
    public string String57 => "Accuracy";
    public string String58 => "Weight";
    public string String59 => "Capacity";
    public string String60 => "Cartridges";
    public string String61 => "Bonus to research";
    public string String62 => "kg";
    public string String63 => "mm";
    public string String64 => "AWM";
    public string String65 => "Sniper rifle \"Arctic Warfare Magnum\". Caliber - 8,6х70 mm (.338LM), optical sight - Leupold Mark 4 LR/T fixed 10x Mil-DOT,  click 1/4 MOA, effective range  - 1300 m, magazine capacity - 5, accuracy - 0.6 MOA, zero - 300 m";
    public string String66 => "Clicks";

    /// <summary>
    /// These are mission result texts: failure and success headers, failure reasons, and bonus
    /// names with their tallies.
    /// </summary>
    public string String67 => "Mission failed";
    public string String68 => "Mission accomplished";
    public string String69 => "The reason: out of time";
    public string String70 => "The reason: wound";
    public string String71 => "Target hit";
    public string String72 => "Bonus \"Head shot\"";
    public string String73 => "Bonus \"All in the head\"";
    public string String74 => "Performing missions";
    public string String75 => "Total";
    public string String76 => "Bonus \"Impetuosity\"";
    public string String77 => "qty";
    public string String78 => "Rangefinder binoculars 8x20 (including the speed detector)";
    /// <summary>
    /// These are reticle note texture paths, one per sight. String 230 repeats the path in string
    /// 81 under a separate number.
    /// </summary>
    public string String79 => "Textures/Reticules/NotePSOEng";
    public string String80 => "Textures/Reticules/Notesv98Eng";
    public string String81 => "Textures/Reticules/NoteXMEng";
    public string String82 => "Textures/Reticules/NotePSO1-2MEng";
    public string String83 => "Textures/Reticules/NotesvVSSKEng";
    public string String84 => "Bonus \"Economical consumption of ammunition\"";

    public string String85 => "Bonus \"Each bullet in the head\"";
    /// <summary>
    /// These are player statistics labels. String 96 repeats string 67 and string 94 repeats string
    /// 57, but each is a separate member, so editing one leaves the other as it is.
    /// </summary>
    public string String86 => "Total experience";
    public string String87 => "Тumber of battles";
    public string String88 => "Won";
    public string String89 => "Targets destroyed";
    public string String90 => "Time in battles";
    public string String91 => "Shots";
    public string String92 => "Head shots";
    public string String93 => "Winning percentage";
    public string String94 => "Accuracy";
    public string String95 => "Average duration of the battle";
    public string String96 => "Mission failed";
    public string String97 => "Run out of ammo";
    public string String98 => "cartridges";
    public string String99 => "The task of the mission accomplished";
    public string String100 => "points";
    public string String101 => "Prize";
    public string String102 => "Cartridge";
    public string String103 => "The cartridge is suitable for the following types of weapons:";
    public string String104 => "pcs.";
    public string String105 => "Purchase is completed successfully";
    public string String106 => "Arms control buttons";
    public string String107 => "Tracer bullets";
    /// <summary>
    /// These are sight display names. Strings 156 to 158 and 221 add further sight names.
    /// </summary>
    public string String108 => "PSO-1";
    public string String109 => "PSO-1-M2-1";
    public string String110 => "Leupold Mark 4 LR/T";
    public string String111 => "Leupold Mark 4 3.5-10X LR/T";
    public string String112 => "1P69";
    public string String113 => "PKS-07-01";

    /// <summary>
    /// These are mission names. The descriptions in 129 to 143 are not in the same order, since 129
    /// describes the range named fifth here. A name and its description therefore can't be paired
    /// by offset.
    /// </summary>
    public string String114 => "Old tract";
    public string String115 => "Ambush";
    public string String116 => "Battle of the mountains";
    public string String117 => "Trail defense";
    public string String118 => "Shooting range";
    public string String119 => "Ruins";
    public string String120 => "Stronghold";
    public string String121 => "Enemy attacks";
    public string String122 => "Surrounded by troops";
    public string String123 => "Blockhouse";
    public string String124 => "Deserted village";
    public string String125 => "Enemy base";
    public string String126 => "Canyon";
    public string String127 => "Village defense";
    public string String128 => "Strategic height";

    public string String129 => "Shooting range. The experience is not given. You can practice shooting at different distances. Targets: 0.75m, 1.5m and 1.7m.";
    public string String130 => "The enemy holds positions on the hill. Oversees the old road. All approaches are mined. Destroy all targets";
    public string String131 => "The enemy feels confident in this territory, and oversees its regular patrols. Approaches mined. Try to eliminate one of the enemy patrols.";
    public string String132 => "Troops to repel the attacks of the enemy. It is necessary provide support our troops. Shooting is complicated by the mountain conditions and strong winds.";
    public string String133 => "The enemy often troubled by sniper fire. You must destroy the enemy sniper. Shooting is complicated by the mountain conditions and long-range.";
    public string String134 => "The enemy is actively fighting, trying to dislodge our forces of the quarter. This should not be allowed. It is necessary to destroy all the targets in its defense area.";
    public string String135 => "The enemy keeps the defense in a ruined building. You must find and destroy enemy firing points.";
    public string String136 => "The enemy keeps defenses in the village. Uses a hidden gun emplacements and snipers. Destroy all forces in this area.";
    public string String137 => "The enemy is surrounded. In this quarter of the city seen the enemy. Your task is to clean up this quarter, but be careful, watch out for windows.";
    public string String138 => "Outposts of the enemy. In the depths of the enemy's defense is one of the rear bases. Get there only you can. It is necessary to destroy the outposts of the enemy.";
    public string String139 => "In the area of the village are seen enemy snipers. Your task is to find and destroy all the enemy snipers.";
    public string String140 => "Free hunting. The checkpoint is located in the rear of the enemy. It is necessary to disturb the enemy, destroying any detected target at its discretion.";
    public string String141 => "The enemy uses the canyon for a concealed movement forces. Your task is to find and destroy enemy patrols and secrets.";
    public string String142 => "The enemy does not leave attempts to capture the village, from which only ruins. You must not allow the capture of the village.";
    public string String143 => "The enemy does not leave attempts to occupy the high ground and establish control over the territory. Do not let the enemy get close to our line of defense.";

    /// <summary>
    /// String 144 is a bare label without a trailing space. The cartridge codes after it each begin
    /// with a space, so appending one gives a spaced label.
    /// </summary>
    public string String144 => "Cartridge";
    public string String145 => " 7Н1";
    public string String146 => " M118LR";
    public string String147 => " Lapua Magnum";
    public string String148 => " СП-5";
    public string String149 => " СЦ-130";
    public string String150 => " СЦ-152";
    /// <summary>
    /// This string ends with a space so that a stock count can follow it directly.
    /// </summary>
    public string String151 => "You can buy 100 rounds. In stock: ";

    public string String152 => "Short sniper rifle SVU. Caliber - 7.62x54 mm (7Н1), optical sight - PSO-1 4x, click(vertical correct) 50 meters(the first three clicks - 100 meters), click(horizontal correct) 1.00 thousandth of the distance, effective range - 700-800 m, maximum range - 1300 m, magazine capacity - 10, accuracy - 1.2 MOA.";
	public string String153 => "Special sniper rifle VSSK(Vychlop). Caliber - 12,7×55 mm (SC-130), optical sight - PKS-07-01  7x, click(vertical correct) 0.25 thousandth of the distance, click(horizontal correct) 0.30 thousandth of the distance, effective range - 600  m, magazine capacity - 5 rounds, accuracy - 0.86 MOA, zero - 100 m.";
    public string String154 => "Sniper rifle VSK-94. Caliber - 9×39 mm (SP-5), optical sight  - PSO-1-M2-1 4x, click(vertical correct) 25 meters, click(horizontal correct) 1.00 thousandth of the distance, effective range - 250 m, maximum range - 400 m, magazine capacity - 20 round, accuracy - 3.44 MOA.";
    public string String155 => "Special sniper rifle VSS (VINTOREZ). Caliber - 9×39 mm (SP-5), optical sight  - PSO-1-M2-1 4x, click(vertical correct) 25 meters, click(horizontal correct) 1.00 thousandth of the distance, effective range - 250 m, maximum range - 400 m, magazine capacity - 10 rounds, accuracy - 2.58 MOA.";
    public string String156 => "BI7";
    public string String157 => "BI8-R";
    public string String158 => "BI8-R-S";
    public string String159 => "Game control";
    public string String160 => "Move and rotate.";
    public string String161 => "Fire - for weapon. Range detect - for binocular.";
    public string String162 => "Scope magnification.";
    public string String163 => "Enabling auto correction.";
    public string String164 => "Single - auto fire mode.";
    public string String165 => "Additional menu.";
    public string String166 => "Sniper mode.";
    public string String167 => "Weapon, bnocular or weatherstation.";
    public string String168 => "Standing or sitting mode.";
    public string String169 => "Drop down table.";
    public string String170 => "Sow or hide scope windage and elevation adjustments.";
    public string String171 => "Highlighting reticle";
    public string String172 => "About game";
    public string String173 => "Sniper War. Developer: Alex Sample. ";
    public string String174 => "If you have any questions, please contact support@studio.example.";
    public string String175 => "Help and information about the game can be found on page https://studio.example/sniperwargame.";
    public string String176 => "Copyright © 2017 Alex Sample. All rights reserved.";

    /// <summary>
    /// These texts serve the guide screen. String 177 ends with a space so that a quality level can
    /// be appended.
    /// </summary>
    public string String177 => "Graphics quality: ";
    public string String178 => "Guide";
    public string String179 => "Windage and elevation adjustments.";
    /// <summary>
    /// String 180 gives its own conversions as text: 1 mrad is about 3.44 MOA and 10 units at 100
    /// m. No code here uses these figures.
    /// </summary>
    public string String180 => "It is angle value for which deviates the optical sight with one click. 1 mrad ≈ 3.44 MOA, 1 mrad = 10 sm at 100 m.";
    /// <summary>
    /// The three literals joined by + form one string. Splitting it across lines changes nothing in
    /// the returned value.
    /// </summary>
    public string String181 => "A 1 MOA (0.3 mrad) average extreme spread for a 5-shot group (meaning the center-to-center distance between the two most distant bullet holes in a shot-group) " +
        "translates into a 69% probability that the bullet's point of impact will be in a target circle with a diameter of 23.3 cm (9.2 in) at 800 m (875 yd). This average extreme " +
        "spread for a 5-shot group and the accompanying hit probability are considered sufficient for effectively hitting a human shape at 800 m distance.";

    /// <summary>
    /// These are mode labels: weather screen, training, arcade and realistic battle.
    /// </summary>
    public string String182 => "Meteo";
    public string String183 => "Training";
    public string String184 => "Training in determining a distance using binoculars and sight reticle.";
    public string String185 => "Arcade";
    public string String186 => "Realistic battle";
    public string String187 => "M40A5";
    public string String188 => "Sniper rifle \"M40A5\". Caliber - 7.62x51 mm (M118LR), optical sight - Leupold Mark 4 LR/T fixed 10x Mil-DOT,  click 1/4 MOA, effective range  - 800 m, magazine capacity - 5, accuracy - 1.0 MOA, zero - 100 m";

    public string String189 => "The number of cartridges of this caliber in stock (cartridges may be suitable for other rifles). If cartridges do not have in stock, for the mission you are given a sufficient quantity of ammunition for the successful completion of the mission.";
    public string String190 => "Would you like to leave a review?";
    public string String191 => "Next time";
    /// <summary>
    /// Strings 192 and 193 are prefixes ending in a space, and 194 and 195 are unit suffixes
    /// starting with one. A value sits between them, as in "Range: " + value + " m".
    /// </summary>
    public string String192 => "Range: ";
    public string String193 => "Speed: ";
    public string String194 => " m";
    public string String195 => " km/h";
    public string String196 => "Automatic vertically aligned when moving";
    public string String197 => "Forest hunt";
    public string String198 => "The enemy soldiers hiding in the woods. It is necessary to find and destroy enemy patrols.";
    public string String199 => "Show target indicators";
    public string String200 => "Position 3 (50m distance)";
    public string String201 => "Position 4 (100m distance)";
    public string String202 => "Position 5 (300m distance)";

    /// <summary>
    /// These are touch control option texts, followed by two more mission names with their
    /// descriptions.
    /// </summary>
    public string String203 => "Move touchpad operates from the center of the image";
    public string String204 => "Rotate touchpad no maintained center";
    public string String205 => "Enemy at the river";
    public string String206 => "The enemy forces move to the river. It is necessary to find and destroy all enemy soldiers.";
    public string String207 => "Mountain lake";
    public string String208 => "On the opposite shore of the lake is the outposts of the enemy. Try to destroy one of the enemy soldiers.";
    public string String209 => "Target range";
    public string String210 => "Score";
    public string String211 => "Target: figure with circles.";

    /// <summary>
    /// These are target range exercise results. Strings 215 and 216 end with a colon, so a distance
    /// is expected after each.
    /// </summary>
    public string String212 => "Exercise is not fulfilled.";
    public string String213 => "All exercises are performed successfully.";
    public string String214 => "Exercises";
    public string String215 => "Grass distance:";
    public string String216 => "Tree distance:";
    /// <summary>
    /// These are network match texts. String 218 ends with a colon, so a value is expected after
    /// it.
    /// </summary>
    public string String217 => "Multiplayer (alpha testing)";
    public string String218 => "Target hit (network):";
    public string String219 => "The win!";
    public string String220 => "The loss!";
    public string String221 => "Dedal DH 5-20x56";

    /// <summary>
    /// These are three display names for one rifle family in different calibers. Strings 225 to 227
    /// describe them in the same order, and 235 and 236 give longer names for two of them.
    /// </summary>
    public string String222 => "T5000.338LM";
    public string String223 => "T5000.308W";
    public string String224 => "T5000.300WM";
    public string String225 => "Sniper rifle \" ORSIS T-5000\". Caliber - 8.6x70 mm (.338LM), optical sight - Dedal DH 5-20x56 5-20Х magnification range (sight reticle in the first focal plane) Mil-DOT,  click 1/3 MOA, effective range  - 1500 m, magazine capacity - 5, accuracy - 0.30 MOA, zero - 300 m";
    public string String226 => "Sniper rifle \" ORSIS T-5000\". Caliber - 7.62x51 mm (M118LR), optical sight - Dedal DH 5-20x56 5-20Х magnification range (sight reticle in the first focal plane) Mil-DOT,  click 1/3 MOA, effective range  - 1000 m, magazine capacity - 10, accuracy - 0.30 MOA, zero - 300 m";
    public string String227 => "Sniper rifle \" ORSIS T-5000\". Caliber - 7.62x67 mm (.300WM), optical sight - Dedal DH 5-20x56 5-20Х magnification range (sight reticle in the first focal plane) Mil-DOT,  click 1/3 MOA, effective range  - 1200 m, magazine capacity - 5, accuracy - 0.30 MOA, zero - 300 m";
    public string String228 => "Research";
    public string String229 => "Points weapons research. These points will be spent on research of current weapon  and (or) on the new researches.";
    public string String230 => "Textures/Reticules/NoteXMEng";
    /// <summary>
    /// These are connection status texts, followed by labels for the graphics toggles.
    /// </summary>
    public string String231 => "Waiting for connection...";
    public string String232 => "Connected.";
    public string String233 => "Draw shadow";
    public string String234 => "Draw realistic atmosphere";
    public string String235 => "ORSIS T-5000 .338LM";
    public string String236 => "ORSIS T-5000 .308W";
    public string String237 => "Animation of hit";
}
