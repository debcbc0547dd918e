// Stand-in for Unity Analytics (a service that is not here): prints each custom event.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, new Dictionary<string, object>());
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData) parts.Add(pair.Key + "=" + pair.Value);
            Debug.Log("Analytics: " + customEventName + (parts.Count > 0 ? " {" + string.Join(", ", parts) + "}" : ""));
            // This is always Ok, while Unity's can report errors.
            return AnalyticsResult.Ok;
        }
    }
}
