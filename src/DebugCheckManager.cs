/*
 * A singleton component whose lifecycle methods only defer to the base singleton class.
 */
using UnityEngine;

public class DebugCheckManager : SingletonMonoBehaviour<DebugCheckManager>
{
    protected override void Awake()
    {
        base.Awake();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
