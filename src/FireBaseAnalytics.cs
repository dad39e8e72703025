/*
 * On Start, asks Firebase to check and fix its dependencies asynchronously; if they are available
 * it logs four predefined analytics events, and otherwise it logs the failed status as an error.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

public class FireBaseAnalytics : Singleton<FireBaseAnalytics> {
    // Start is called before the first frame update
    void Start() {
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            // The continuation runs only after the check completes, so reading task.Result here
            // does not block.
            var dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available) {
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddPaymentInfo);
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAppOpen);
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEcommercePurchase);
            } else {
                Debug.LogError(System.String.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                // Firebase Unity SDK is not safe to use here.
            }
        });
    }
}
