using System.Globalization;
using UnityEngine;

/// <summary>
/// Colours from 0-255 channel values or from "RRGGBBAA" hex text.
/// </summary>
public static class ColorEx
{
    public static Color GetColorFromRGB(int r, int g, int b, int a = 255)
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    public static Color GetColorFromHex32(string hex)
    {
        uint value = uint.Parse(hex, NumberStyles.HexNumber);
        return GetColorFromRGB((int)((value >> 24) & 0xFF), (int)((value >> 16) & 0xFF), (int)((value >> 8) & 0xFF), (int)(value & 0xFF));
    }
}
