// Stand-in for the Firebase SDK's app setup (Firebase.FirebaseApp, DependencyStatus): nothing to fix here, so the check is finished and Available.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
    }

    public static class FirebaseApp
    {
        // A finished task; note that the caller's ContinueWith still runs on a thread-pool thread.
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
