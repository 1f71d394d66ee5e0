// Stand-in for the Firebase SDK and its analytics service, which can't be had here: each call prints what it got.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public static class FirebaseApp
    {
        /// <summary>
        /// Always reports Available at once, whereas Firebase really checks the platform's
        /// dependencies.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        /// <summary>
        /// Runs the continuation immediately on the calling thread and returns nothing, whereas
        /// Firebase schedules it on Unity's main thread and returns a task.
        /// </summary>
        public static void ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation) => continuation(task);
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string text;

        public Parameter(string parameterName, string parameterValue)
        {
            text = parameterName + "=" + parameterValue;
        }

        public Parameter(string parameterName, long parameterValue) : this(parameterName, parameterValue.ToString())
        {
        }

        public Parameter(string parameterName, double parameterValue) : this(parameterName, parameterValue.ToString(CultureInfo.InvariantCulture))
        {
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLevelUp = "level_up";
        public const string ParameterLevel = "level";
        public const string ParameterCharacter = "character";
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static void SetAnalyticsCollectionEnabled(bool enabled) => Console.WriteLine("Analytics collection enabled: " + enabled);

        public static void SetUserProperty(string name, string property) => Console.WriteLine("Analytics user property " + name + "=" + property);

        public static void SetUserId(string userId) => Console.WriteLine("Analytics user id " + userId);

        public static void SetMinimumSessionDuration(TimeSpan timeSpan) => Console.WriteLine("Analytics minimum session " + timeSpan);

        public static void SetSessionTimeoutDuration(TimeSpan timeSpan) => Console.WriteLine("Analytics session timeout " + timeSpan);

        public static void LogEvent(string name, string parameterName, long parameterValue) => LogEvent(name, new[] { new Parameter(parameterName, parameterValue) });

        public static void LogEvent(string name, Parameter[] parameters) => Console.WriteLine("Analytics event " + name + " " + string.Join(" ", Array.ConvertAll(parameters, p => p.text)));
    }
}
