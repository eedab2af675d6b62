// Stand-in for the Facebook SDK for Unity (Facebook.Unity): Init calls back initialized; nobody is ever signed in, so
// login, share and app requests answer cancelled and Graph calls answer an error. Callbacks arrive in the next frame.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST }

    public interface IResult { string Error { get; } bool Cancelled { get; } string RawResult { get; } }
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IAppLinkResult : IResult { string Url { get; } }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    internal class Result : ILoginResult, IShareResult, IGraphResult, IAppRequestResult, IAppLinkResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public string Url { get; set; } = "";
        internal static readonly Result UserCancelled = new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" };
        internal static readonly Result NotSignedIn = new Result { Error = "not signed in", RawResult = "" };
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }
        public IEnumerable<string> Permissions { get; } = new List<string>();
        public string TokenString { get; } = "";
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => false;

        static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult { if (callback != null) SdkDispatcher.Post(() => callback(result)); }

        /// <summary>
        /// onHideUnity is never called and authResponse is ignored here, whereas the real SDK calls
        /// onHideUnity when a Facebook dialog covers or uncovers the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            IsInitialized = true;
            if (onInitComplete != null) SdkDispatcher.Post(() => onInitComplete());
        }
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => Answer<ILoginResult>(callback, Result.UserCancelled);
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => Answer<ILoginResult>(callback, Result.UserCancelled);
        /// <summary>
        /// LogOut does nothing here; the real one ends the session and clears the current access
        /// token, which this stub never sets.
        /// </summary>
        public static void LogOut() { }
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) => Answer<IShareResult>(callback, Result.UserCancelled);
        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback) => Answer<IAppRequestResult>(callback, Result.UserCancelled);
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback) => Answer<IGraphResult>(callback, Result.NotSignedIn);
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) => Answer<IAppLinkResult>(callback, new Result { RawResult = "{}" });
    }
}

namespace Facebook.Unity.Settings
{
    public class FacebookSettings
    {
        public static List<string> AppIds { get; } = new List<string>();
        public static int SelectedAppIndex { get; set; }
    }
}
