// Stand-in for Unity Analytics (a service that is not here): records each custom event and
// prints it.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0 }

    public static class Analytics
    {
        /// <summary>The events sent so far, name and data.</summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, new Dictionary<string, object>());
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData) parts.Add(pair.Key + "=" + pair.Value);
            Debug.Log("Analytics: " + customEventName + (parts.Count > 0 ? " {" + string.Join(", ", parts) + "}" : ""));
            return AnalyticsResult.Ok;
        }
    }
}
