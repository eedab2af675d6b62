// Stand-in for the Firebase Unity SDK (Firebase app, Analytics, Remote Config, Messaging, Extensions): dependencies
// answer available, analytics events are written to the log, remote config has no server and answers its defaults,
// and no message or token ever arrives.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseException : Exception
    {
        public int ErrorCode { get; }
        public FirebaseException(int errorCode, string message) : base(message) { ErrorCode = errorCode; }
    }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        // The continuation runs in a later frame on the main thread.
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            var done = new TaskCompletionSource<bool>();
            SdkDispatcher.Ensure();
            task.ContinueWith(t => SdkDispatcher.PostFromAnyThread(() =>
            {
                try { continuation(t); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); throw; }
            }));
            return done.Task;
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name; internal readonly object value;
        public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { name = parameterName; value = parameterValue; }
        public override string ToString() => name + "=" + value;
    }

    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login", EventShare = "share", EventSignUp = "sign_up", EventLevelUp = "level_up";
        public const string ParameterSignUpMethod = "sign_up_method", ParameterContentType = "content_type", ParameterItemId = "item_id",
            ParameterMethod = "method", ParameterLevel = "level", ParameterCharacter = "character";
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static void LogEvent(string name) => LogEvent(name, new Parameter[0]);
        public static void LogEvent(string name, string parameterName, string parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, params Parameter[] parameters) => Debug.Log("[Firebase Analytics] event " + name + " " + string.Join(", ", (object[])parameters));
        public static void SetUserProperty(string name, string property) => Debug.Log("[Firebase Analytics] user property " + name + "=" + property);
        /// <summary>
        /// The flag is ignored, so events are still written to the log after collection is turned
        /// off, whereas the real SDK stops collecting them.
        /// </summary>
        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
        public static void SetSessionTimeoutDuration(TimeSpan timeSpan) { }
    }
}

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }
    public enum FetchFailureReason { Error, Throttled }

    public class ConfigSettings { public bool IsDeveloperMode { get; set; } }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime FetchTime { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public struct ConfigValue
    {
        readonly object value;
        internal ConfigValue(object value) { this.value = value; }
        public bool BooleanValue => value is bool b ? b : value is string s && (s == "true" || s == "1");
    }

    public static class FirebaseRemoteConfig
    {
        static readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
        public static ConfigSettings Settings { get; set; } = new ConfigSettings();
        public static ConfigInfo Info { get; } = new ConfigInfo();

        public static void SetDefaults(IDictionary<string, object> values) { foreach (var p in values) defaults[p.Key] = p.Value; }
        // There is no config server: the fetch completes as failed and the defaults stay in force.
        public static Task FetchAsync() { Info.FetchTime = DateTime.UtcNow; Info.LastFetchStatus = LastFetchStatus.Failure; Info.LastFetchFailureReason = FetchFailureReason.Error; return Task.CompletedTask; }
        public static bool ActivateFetched() => false;
        public static ConfigValue GetValue(string key) => new ConfigValue(defaults.TryGetValue(key, out var v) ? v : null);
    }
}

namespace Firebase.Messaging
{
    public enum Error { }

    public class AndroidNotificationParams { public string ChannelId { get; } }
    public class FirebaseNotification { public string Title { get; } public string Body { get; } public AndroidNotificationParams Android { get; } }

    public class FirebaseMessage
    {
        public FirebaseNotification Notification { get; }
        public string From { get; } = "";
        public Uri Link { get; }
        public IDictionary<string, string> Data { get; } = new Dictionary<string, string>();
    }

    public class MessageReceivedEventArgs : EventArgs { public FirebaseMessage Message { get; } }
    public class TokenReceivedEventArgs : EventArgs { public string Token { get; } }

    public static class FirebaseMessaging
    {
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        /// <summary>
        /// Completes at once and subscribes to nothing; the real call registers the device for the
        /// topic with the messaging server.
        /// </summary>
        public static Task SubscribeAsync(string topic) => Task.CompletedTask;
        /// <summary>
        /// Completes at once without asking the user; on iOS the real call shows the system prompt
        /// for notification permission.
        /// </summary>
        public static Task RequestPermissionAsync() => Task.CompletedTask;
    }
}
