// Stand-in for the Adjust SDK: tracked events are printed.
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        internal readonly string EventToken;

        public AdjustEvent(string eventToken)
        {
            EventToken = eventToken;
        }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Debug.Log("Adjust: event " + adjustEvent.EventToken);
        }
    }
}
