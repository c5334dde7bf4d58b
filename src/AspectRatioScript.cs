/*
 * Fits the attached camera's viewport to the screen once at start. Screens narrower than the
 * portrait target shrink the viewport's height; all others shrink its width. Either way the
 * viewport stays centred.
 */
using UnityEngine;

public class AspectRatioScript : MonoBehaviour {

    void Start()
    {
        float targetaspect = 0.5625f;
        float wideaspect = 0.75f;

        float windowaspect = (float)Screen.width / (float)Screen.height;

        float scaleheight = windowaspect / targetaspect;
        float widescale = windowaspect / wideaspect;

        Camera camera = GetComponent<Camera>();

        // For example, 720x1600 gives 0.45/0.5625 = 0.8, so the height is 0.8 at y 0.1.
        if (scaleheight < 1.0f)
        {
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;

            camera.rect = rect;
        }
        else
        {
            float scalewidth = 1.0f / widescale;

            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }
    }
}
