// Stand-in for the Facebook SDK's analytics calls. There is no Facebook here: each call prints one
// line with what would be sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            Console.WriteLine("fb: init");
            onInitComplete();
        }

        public static void ActivateApp() => Console.WriteLine("fb: activate app");

        public static void LogAppEvent(string logEvent, float? valueToSum = null) =>
            Console.WriteLine("fb: event " + logEvent + (valueToSum == null ? "" : " " + valueToSum));

        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters) =>
            Console.WriteLine($"fb: purchase {logPurchase} {currency} " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
