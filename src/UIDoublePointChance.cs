/*
 * Shows an optional popup after a game with the current points, and if the player watches an ad it
 * passes those points to StageManager.SetScore. Open stores a callback that each exit path calls
 * with true: at once when the age is already cleared, or when the popup closes either way.
 */
using UnityEngine;
using System;

public class UIDoublePointChance : SingletonMonoBehaviour<UIDoublePointChance>
{
    public GameObject _popup    = null;
    public UILabel _pointLabel  = null;

    private Action<bool> _action;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Open(Action<bool> action)
    {
        _action = action;
        // With the age cleared no popup is shown at all.
        if(SingletonMonoBehaviour<UIVillage>.Instance.IsClearAge() == true)
        {
            _action(true);
            return;
        }
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(false);
        SingletonMonoBehaviour<SoundManager>.Instance.PlayOneShotDefaultSource(AUDIOMIXERGROUP.EFFECT_MASTER, AUDIOCLIP.DOUBLEPOINT);
        SingletonMonoBehaviour<MessagePopupManager>.Instance.AddCloseFunc(CloseFunc);
        _popup.SetActive(true);
        _pointLabel.text = string.Format("{0:#,##0}", SingletonMonoBehaviour<StageManager>.Instance._point);
    }

    private void ClickDoublePoint(string param)
    {
        // Close runs whatever the ad result; only a true result calls SetScore.
        SingletonMonoBehaviour<AdsManager>.Instance.ShowAds((value) =>
        {
            if(value == true)
            {
                SingletonMonoBehaviour<StageManager>.Instance.SetScore(SingletonMonoBehaviour<StageManager>.Instance._point);
            }
            Close(string.Empty);
        });
    }

    /// <summary>
    /// Run by MessagePopupManager through the callback registered in Open.
    /// </summary>
    private void CloseFunc(bool value)
    {
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(true);
        _popup.SetActive(false);
        _action(true);
    }

    private void Close(string param)
    {
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(true);
        SingletonMonoBehaviour<MessagePopupManager>.Instance.DeleteCloseFunc();
        _popup.SetActive(false);
        _action(true);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
