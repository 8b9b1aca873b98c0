/*
 * Shared colors; channels are 0–255 values scaled to Unity's 0–1 range.
 */
using UnityEngine;

namespace Calculator
{
    public static class ColorList
    {
        public static Color ColorBlue = new Color(90/255F, 166/255F, 255/255F);
    }
}
