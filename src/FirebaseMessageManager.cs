/*
 * Singleton component whose Awake and OnDestroy only defer to the base class; warning 618, for
 * obsolete members, is suppressed here.
 */
using Firebase.Analytics;
using UnityEngine;

#pragma warning disable 618

public class FirebaseMessageManager : SingletonMonoBehaviour<FirebaseMessageManager>
{
    #region Initalize.
    protected override void Awake()
    {
        base.Awake();
    }
    #endregion

    #region Deinitalize.
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    #endregion
}
