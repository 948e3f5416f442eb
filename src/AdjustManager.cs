using com.adjust.sdk;

public class AdjustManager : SingletonMonoBehaviour<AdjustManager>
{
    // One token a ADJUST_EVENT, from the Adjust dashboard.
    public string[] _eventTokens = null;

    public void SendEvent(ADJUST_EVENT kind)
    {
        Adjust.trackEvent(new AdjustEvent(_eventTokens[(int)kind]));
    }
}
