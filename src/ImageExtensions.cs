using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Extension methods for the UI images.
/// </summary>
public static class ImageExtensions
{
    /// <summary>
    /// Sets the image colour's alpha to the value and keeps its RGB. The fruit ladder is dimmed with
    /// 0.2 and shown again with 1.
    /// </summary>
    public static void SetTransparency(this Image image, float transparency)
    {
        Color colour = image.color;
        colour.a = transparency;
        image.color = colour;
    }
}
