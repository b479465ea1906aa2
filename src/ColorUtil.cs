/*
 * Turns "rgb(255,128,0)" into a Color by cutting the first four characters and the last one,
 * splitting on commas and dividing each part by 255, which gives (1, about 0.5, 0). A wrong part
 * count or any parse failure yields white.
 */
using UnityEngine;

public static class ColorUtil
{
    public static Color FromRGBText(string rgbText)
    {
        rgbText = rgbText.Remove(0, 4);
        rgbText = rgbText.Remove(rgbText.Length - 1, 1);
        string[] rgbAsText = rgbText.Split(new char[]{','}, 3);
        if (rgbAsText.Length != 3)
        {
            return Color.white;
        }
        Color returnColor = Color.white;
        try
        {
            float r = (float.Parse(rgbAsText[0]) / 255.0f);
            float g = (float.Parse(rgbAsText[1]) / 255.0f);
            float b = (float.Parse(rgbAsText[2]) / 255.0f);
            returnColor = new Color(r, g, b);
        }
        catch
        {
            return Color.white;
        }
        return returnColor;
    }
}
