// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics): logged events stay in a list and go to Debug.Log.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventAddPaymentInfo = "add_payment_info";
        public const string EventAppOpen = "app_open";
        public const string EventLogin = "login";
        public const string EventEcommercePurchase = "ecommerce_purchase";

        // Every event name logged in this process, in order. Callers may log from another thread, so
        // lock the list to read it.
        public static readonly List<string> LoggedEvents = new List<string>();

        public static void LogEvent(string name)
        {
            lock (LoggedEvents) LoggedEvents.Add(name);
            Debug.Log("Firebase LogEvent: " + name);
        }
    }
}
