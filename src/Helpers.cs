using UnityEngine;

namespace RepoHUDTweaks
{
    /// <summary>
    /// Stateless colour conversions; every method is static, so callers use them without an
    /// instance.
    /// </summary>
    public class Helpers
    {

        // Converts Unity Color (0.0-1.0) to Hex String (FFFFFF)
        public static string ToHex(Color color) 
        {
            // ColorUtility.ToHtmlStringRGB returns the hex string without the '#' prefix
            return ColorUtility.ToHtmlStringRGB(color);
        }

        // Converts Unity Color (0.0-1.0) to Hex with alpha (FFFFFFFF)
        public static string ToHexAlpha(Color color) 
        {
            // Alpha is written as a fourth pair, so opaque red becomes FF0000FF.
            return ColorUtility.ToHtmlStringRGBA(color);
        }

        // Converts Hex String to Unity Color.
        // Takes a fallback color in case the string is malformed.
        public static Color ToColor(string hex, Color fallback)
        {
            // TryParseHtmlString returns true if the string is valid
            if (ColorUtility.TryParseHtmlString(hex, out Color color))
            {
                return color;
            }
            // Any text TryParseHtmlString rejects, including null or empty, lands here.
            return fallback;
        }

        // Converts Hex String to Unity Color. To be used to unpack a saved variable.
        // If the string is malformed, it parses the fallback hex string instead (white if that fails too).
        public static Color ToColor(string hex, string fallback)
        {
            if (ColorUtility.TryParseHtmlString(hex, out Color color))
            {
                return color;
            }
            // Falls back through the Color overload, so a bad fallback text still gives white
            // rather than failing.
            return ToColor(fallback, Color.white);
        }
    }
}
