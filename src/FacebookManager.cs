/*
 * Starts the Facebook SDK when the component starts, and once that completes, records an app
 * activation through ActivateApp.
 */
using Facebook.Unity;
using UnityEngine;

public class FacebookManager : SingletonMonoBehaviour<FacebookManager>
{
    private void Start()
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }
    private void OnInitComplete()
    {
        Debug.LogError("Facebook Init Success");
        FB.ActivateApp();
    }
    private void OnHideUnity(bool isGameShown)
    {

    }
}
