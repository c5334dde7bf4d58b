using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the ads. ReelControllerScript calls ShowAd from an idle state once the ad counter passes
/// 100, after saving the game.
/// </summary>
public class UnityAdsScript : MonoBehaviour
{
    public void ShowAd()
    {
        Advertisement.Show();
    }
}
