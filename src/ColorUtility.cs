/*
 * Darkens or brightens a color by a percentage of each RGB channel, leaving alpha unchanged.
 */
using UnityEngine;

public static class ColorUtility
{
    public static Color ChangeColorLuminosity (Color rgb, float percentage, bool increase = false) 
    {
         // With r = 0.5 and percentage 20, R is 0.1, so darkening gives 0.4.
         float R = (rgb.r / 100) * percentage;
 		 float G = (rgb.g / 100) * percentage;
		 float B = (rgb.b / 100) * percentage;

        if (!increase)
        {
            rgb.r -= R;
            rgb.g -= G;
            rgb.b -= B;
        }
        else
        {
            rgb.r += R;
            rgb.g += G;
            rgb.b += B;
        }

        return rgb;
    }
}
