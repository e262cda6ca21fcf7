// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics): the dependency check always finds
// what it needs, and an analytics event is printed instead of sent.
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { PlayerLoop.Print("analytics: " + name); }
    }
}
