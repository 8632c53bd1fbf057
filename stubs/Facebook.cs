// Stand-in for the Facebook SDK for Unity (Facebook.Unity and its example base classes), which no
// registry serves: only the members that src/ calls. Each call answers its callback with a result that
// says what was asked; nothing leaves this machine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string RawResult { get; }
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAppLinkResult : IResult
    {
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    internal class Result : IShareResult, IAppLinkResult, IAccessTokenRefreshResult
    {
        public string RawResult { get; set; }
    }

    public static class AppEventName
    {
        public const string AchievementUnlocked = "AchievementUnlocked";
    }

    public static class AppEventParameterName
    {
        public const string Description = "Description";
    }

    public static class Constants
    {
        /// <summary>
        /// The game runs on phones.
        /// </summary>
        public static bool IsMobile
        {
            // Fixed true in this stub, while the SDK's value depends on the platform the game runs
            // on.
            get { return true; }
        }
    }

    public static class FB
    {
        public static string AppId
        {
            // A fixed "0" here; the SDK gives the app id set in its settings.
            get { return "0"; }
        }

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            // Only writes the event name to the console; valueToSum and parameters are ignored,
            // and nothing is sent to Facebook as the SDK does.
            Debug.Log("FB.LogAppEvent " + logEvent);
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            callback(new Result { RawResult = "GetAppLink" });
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            if (callback != null)
            {
                callback(new Result { RawResult = "ShareLink " + contentURL });
            }
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                callback(new Result { RawResult = "RefreshCurrentAccessToken" });
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
            {
                callback(new Result { RawResult = "FetchDeferredAppLinkData" });
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        public string Status { get; protected set; }

        protected static bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected abstract void GetGui();

        protected void HandleResult(IResult result)
        {
            Status = "Success: " + result.RawResult;
            LogView.AddLog(result.RawResult);
        }

        private void OnGUI()
        {
            GetGui();
        }
    }

    public static class LogView
    {
        public static void AddLog(string log)
        {
            Debug.Log(log);
        }
    }
}
