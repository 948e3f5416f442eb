// Stand-in for the Facebook SDK: initialisation and app activation, printed.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isGameShown);

    public static class FB
    {
        private static bool _initialized;

        /// <summary>onHideUnity would be called when the SDK covers the game, which never happens here.</summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            _initialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            if (_initialized)
                Debug.Log("Facebook: app activated");
        }
    }
}
