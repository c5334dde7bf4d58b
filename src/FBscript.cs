/*
 * Connects the game to the Facebook SDK. It initialises the SDK on Awake and logs the player in
 * with public profile permission. It requests the first name and avatar through Graph API calls,
 * and posts share links and app invites. Every SDK call here is asynchronous, and its result
 * arrives in a callback that mostly just logs the outcome. The bank share reads
 * GameControllerScript's static bank at the moment the button is pressed.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using System;

public class FBscript : MonoBehaviour {

    public GameControllerScript gameController;

    public string appLinkURL;

	void Start ()
    {

    }

    void Awake()
    {
        // Both callbacks go to the SDK: SetInit runs when initialisation finishes, and OnHideUnity
        // runs when the SDK hides or shows the game.
        FB.Init(SetInit, OnHideUnity);
    }

    void SetInit()
    {
        // A session already present at init skips the login dialog and fetches the profile
        // straight away.
        if (FB.IsLoggedIn)
        {
            Debug.Log("FB is logged in");
            GetFirstName();
            GetAvatar();
        }
        else
        {
            Debug.Log("FB is NOT logged in");
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Zero stops time-scaled updates while SDK UI covers the game, and 1 restores normal
            // speed.
            Time.timeScale = 0;
        }
        else
        { 
            Time.timeScale = 1;
        }
    }

    //Login
    public void FBlogin()
    {
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");

        // Opens the SDK login; the outcome arrives later in AuthCallBack.
        FB.LogInWithReadPermissions(permissions, AuthCallBack);
    }

    void AuthCallBack(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
        }
        else
        {
            // Even with no error the session can still be absent, and that case is only logged.
            if (FB.IsLoggedIn)
            {
                Debug.Log("FB is logged in");
                GetFirstName();
                GetAvatar();
            }
            else
            {
                Debug.Log("FB is NOT logged in");
            }
        }
    }

    //Get First Name
    public void GetFirstName()
    {
        FB.API("/me?fields=first_name", HttpMethod.GET, DisplayUsername);
    }

    //Get Avatar
    public void GetAvatar()
    {
        // Requests a 128 by 128 square profile picture; DisplayAvatar receives the texture.
        FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayAvatar);
    }

    //Display Username
    void DisplayUsername(IResult result)
    {
        if (result.Error == null)
        {
        }
        else
        {
            Debug.Log(result.Error);
        }
    }

    //Display Avatar
    void DisplayAvatar(IGraphResult result)
    {
        if (result.Texture != null)
        {
        }
    }

    //Share Bank
    public void ShareBank()
    {
        FB.ShareLink(
            new System.Uri("https://play.google.com/store/apps/details?id=com.quabetro.dracula"),
            "I won £" + GameControllerScript.bank + " on Dracula Fruit Machine",
            "Download on Google Play now",
            null,
            ShareCallback);
    }

    //Share Jackpot
    public void ShareJackot()
    {
        FB.ShareLink(
            new System.Uri("https://play.google.com/store/apps/details?id=com.quabetro.dracula"),
            "I just got the Jackpot on Dracula Fruit Machine",
            "Download on Google Play now",
            null,
            ShareCallback);
    }

    //Share Eruption
    public void ShareEruption()
    {
        FB.ShareLink(
            new System.Uri("https://play.google.com/store/apps/details?id=com.quabetro.dracula"),
            "I just got the Eruption Feature on Dracula Fruit Machine",
            "Download on Google Play now",
            null,
            ShareCallback);
    }

    //Share Callback
    void ShareCallback(IResult result)
    {
        // Checks run in order: cancelled, then error, then raw result. A result that matches none
        // of them logs nothing.
        if (result.Cancelled)
        {
            Debug.Log("Share cancelled");
        }
        else if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on share");
        }
        else if (!String.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Share success");
        }
    }

    //Invite
    public void Invite()
    {
        // Sends an app invite with a link and a preview image; InviteCallback checks the result
        // the same way ShareCallback does.
        FB.Mobile.AppInvite(
            new System.Uri("http://linktoga.me"),
            new System.Uri("https://i.ytimg.com/vi/NtgtMQwr3Ko/maxresdefault.jpg"),
            InviteCallback);
    }

    //InviteCallback
    void InviteCallback(IResult result)
    {
        if (result.Cancelled)
        {
            Debug.Log("Invite Cancelled");
        }
        else if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error on invite!");
        }
        else if (!String.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success on Invite");
        }
    }

}
