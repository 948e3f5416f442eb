/*
 * Shows the help popup while pausing the game. Opening sets the time scale to 0, turns scroll
 * dragging on and hides the village particle effects, and both close paths undo all three.
 * CloseFunc is the callback registered with MessagePopupManager; Close also removes that callback.
 */
using UnityEngine;

public class UIHelp : SingletonMonoBehaviour<UIHelp>
{
    public GameObject _popup = null;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Open()
    {
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(false);
        SingletonMonoBehaviour<MessagePopupManager>.Instance.AddCloseFunc(CloseFunc);
        // A time scale of 0 stops scaled time while help is open; closing sets it back to 1.
        SingletonMonoBehaviour<GameManager>.Instance.SetTimeScale(0.0f);
        SingletonMonoBehaviour<GameManager>.Instance.SetCanScrollDrag(true);
        _popup.SetActive(true);
    }

    private void CloseFunc(bool value)
    {
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(true);
        SingletonMonoBehaviour<GameManager>.Instance.SetTimeScale(1.0f);
        SingletonMonoBehaviour<GameManager>.Instance.SetCanScrollDrag(false);
        _popup.SetActive(false);
    }

    private void Close(string param)
    {
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(true);
        SingletonMonoBehaviour<GameManager>.Instance.SetTimeScale(1.0f);
        SingletonMonoBehaviour<GameManager>.Instance.SetCanScrollDrag(false);
        SingletonMonoBehaviour<MessagePopupManager>.Instance.DeleteCloseFunc();
        _popup.SetActive(false);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
