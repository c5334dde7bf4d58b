// Stand-in for Facebook's Unity SDK (Facebook.Unity), a sign-in, sharing and billing service that
// can't be had here and is not rebuilt: each call prints what it would do and calls back at once.
// There is no Graph server, so FB.API answers with an error, and Canvas.Pay is billing, which
// always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Each FB call prints a console line and runs its callback synchronously before returning. One
    /// internal Result class stands in for every result interface, so a callback sees an error, a
    /// raw result string or neither.
    /// </summary>
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    public interface IPayResult : IResult
    {
    }

    class Result : ILoginResult, IGraphResult, IShareResult, IAppInviteResult, IPayResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public Texture2D Texture => null;
    }

    public static class FB
    {
        public static bool IsLoggedIn { get; private set; }

        /// <summary>
        /// onHideUnity is never called here, unlike the Facebook SDK, which calls it as its overlay
        /// hides or shows the game; login below also always succeeds, never cancelled.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Console.WriteLine("FB.Init");
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Console.WriteLine("FB.LogInWithReadPermissions: " + string.Join(", ", permissions));
            IsLoggedIn = true;
            callback(new Result { RawResult = "{\"permissions\":\"" + string.Join(",", permissions) + "\"}" });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Console.WriteLine("FB.API: " + method + " " + query);
            callback(new Result { Error = "no Graph API server" });
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Console.WriteLine("FB.ShareLink: " + contentTitle + " | " + contentDescription + " | " + contentURL);
            callback(new Result { RawResult = "{\"shared\":\"" + contentURL + "\"}" });
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                Console.WriteLine("FB.Mobile.AppInvite: " + appLinkUrl + " | " + previewImageUrl);
                callback(new Result { RawResult = "{\"invited\":\"" + appLinkUrl + "\"}" });
            }
        }

        public static class Canvas
        {
            public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax, string requestId, string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback)
            {
                Console.WriteLine("FB.Canvas.Pay: " + action + " " + quantity + " x " + product);
                callback(new Result { Error = "unpaid" });
            }
        }
    }
}
