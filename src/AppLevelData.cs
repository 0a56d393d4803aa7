using System;
using UnityEngine;

/// <summary>
/// Data shared by the menus and the levels: helicopter ranks, the chosen helicopter, unlock keys,
/// this level's earnings and the font scale.
/// </summary>
public class AppLevelData
{
    /// <summary>
    /// Rank of each helicopter, boxed as the level reads it; the rank picks the extra weapons.
    /// </summary>
    public static object[] HelicoptersRank = new object[] { 1, 2, 3, 4 };

    /// <summary>
    /// Index into HelicoptersRank of the helicopter the player flies.
    /// </summary>
    public static int PlayerHelicopter;

    public static string MI24_LOCKED_KEY = "MI24_LOCKED";

    /// <summary>
    /// Earnings of the level being played; added to the stored cash when the level is finished.
    /// </summary>
    public static int doller;

    /// <summary>
    /// Scales a font size made for a 320 pixel high screen to this screen's height.
    /// </summary>
    public static int GetFontSize(int size)
    {
        return (int)(size * Screen.height / 320f);
    }
}
