// Stand-in for the Adjust SDK: tracked events are printed.
using System;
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
            if (adjustEvent == null)
                throw new ArgumentNullException(nameof(adjustEvent));
            Debug.Log("Adjust: event " + adjustEvent.EventToken);
        }
    }
}
