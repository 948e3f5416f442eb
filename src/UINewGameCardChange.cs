/*
 * Offers to give up the current game and restart with the game kind swapped between ONE and THREE.
 * Players holding the card switch item do this directly; others must watch an ad, so Open lays out
 * the ad icon and buttons from ad readiness and network state. On success StartNewGameCardChange
 * switches the kind, saves it, closes the popup and restarts, first running the early point
 * coroutine when points remain. _isNewGameCardChange tells other code that a switch has begun
 * since the last Open.
 */
using UnityEngine;
using System.Text;

public class UINewGameCardChange : SingletonMonoBehaviour<UINewGameCardChange>
{
    public GameObject   _popup              = null;
    public UILabel      _content            = null;

    public UISprite     _adIcon             = null;
    public UIButtonClick _newGameAdBtn      = null;
    public GameObject    _noAdObj           = null;

    public Transform    _newGameLabelTr     = null;

    /// <summary>
    /// Label positions: index 0 when no ad icon is shown, index 1 shifted right to make room for
    /// the icon.
    /// </summary>
    private Vector3[]   _newGameLabelPos    = new Vector3[] {new Vector3(0.0f, -3.8f, 0.0f),
                                                            new Vector3(35.1f, -3.8f, 0.0f)};

    private StringBuilder _sb               = new StringBuilder();

    public bool _isNewGameCardChange { get; private set; }

    public void Open()
    {
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(false);
        SingletonMonoBehaviour<SoundManager>.Instance.PlayOneShotDefaultSource(AUDIOMIXERGROUP.EFFECT_MASTER, AUDIOCLIP.POPUP);

        InitIsNewGameChange();

        SingletonMonoBehaviour<StageManager>.Instance.SetGameStatus(GAME_STATUS.POPUP);
        SingletonMonoBehaviour<MessagePopupManager>.Instance.AddCloseFunc(CloseFunc);

        _popup.SetActive(true);

        // The message gets 3 when the current kind is ONE and 1 otherwise.
        _content.text = string.Format(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(30), SingletonMonoBehaviour<StageManager>.Instance._gameKind == GAME_KIND.ONE ? 3 : 1);

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._isCardSwitchItem == true)
        {
            _noAdObj.SetActive(false);
            _adIcon.enabled = false;

            _newGameLabelTr.localPosition = _newGameLabelPos[0];
        }
        else
        {
            _adIcon.enabled = true;
            _newGameLabelTr.localPosition = _newGameLabelPos[1];
            // The ad button stays active when offline, so a click reaches the offline message in
            // ClickNewGameCardChangeWinningStrek; only when online with no ad ready is the no-ad
            // object shown instead.
            if(SingletonMonoBehaviour<AdsManager>.Instance.GetAdReady() == true)
            {
                _newGameAdBtn.SetActive(true);
                _noAdObj.SetActive(false);
            }
            else
            {
                switch (Application.internetReachability)
                {
                    case NetworkReachability.NotReachable:
                        _newGameAdBtn.SetActive(true);
                        _noAdObj.SetActive(false);
                        break;
                    default:
                        _newGameAdBtn.SetActive(false);
                        _noAdObj.SetActive(true);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Cleared on every Open, so the flag only reports a switch started from the current popup.
    /// </summary>
    public void InitIsNewGameChange()
    {
        _isNewGameCardChange = false;
    }

    private void ClickNewGameCardChange(string param)
    {
        ClickNewGameCardChangeWinningStrek(false);
    }

    /// <summary>
    /// value true also resets the winning streak and the daily streak value and saves them;
    /// ClickNewGameCardChange passes false, so both are kept.
    /// </summary>
    private void ClickNewGameCardChangeWinningStrek(bool value)
    {
        // Without the item an ad is required, so being offline or having no ad ready shows a
        // message and stops before any state changes.
        if(SingletonMonoBehaviour<GameManager>.Instance._playData._isCardSwitchItem == false)
        {
            switch (Application.internetReachability)
            {
                case NetworkReachability.NotReachable:
                    SingletonMonoBehaviour<MessagePopupManager>.Instance.PopupMessage(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(44), SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(91), BUTTON_KIND.OK);
                    return;
            }

            if(SingletonMonoBehaviour<AdsManager>.Instance.GetAdReady() == false)
            {
                SingletonMonoBehaviour<MessagePopupManager>.Instance.PopupMessage(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(44), SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(91), BUTTON_KIND.OK);
                return;
            }
        }

        if(value == true)
        {
            SingletonMonoBehaviour<GameManager>.Instance._playData.InitWinningStreak();
            SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyWiningStreakPoint(0);
            SingletonMonoBehaviour<GameManager>.Instance.SavePlayInfo();
        }

        // Give-up is set before the switch starts, on both the item path and the ad path.
        SingletonMonoBehaviour<StageManager>.Instance.SetGameGiveUp(true);

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._isCardSwitchItem == true)
        {
            StartNewGameCardChange();
        }
        else
        {
            SingletonMonoBehaviour<AdsManager>.Instance.ShowAds((result) => 
            {
                // A false result ends here without switching.
                if(result == true)
                {
                    StartNewGameCardChange();
                }
            });
        }
    }

    private void StartNewGameCardChange()
    {
        // Adds one to the shared counter before the kind flips; kinds other than ONE and THREE are
        // left as they are.
        ++SingletonMonoBehaviour<GameManager>.Instance._doublePointCount;
        _isNewGameCardChange = true;

        switch(SingletonMonoBehaviour<StageManager>.Instance._gameKind)
        {
            case GAME_KIND.ONE :    SingletonMonoBehaviour<StageManager>.Instance._gameKind = GAME_KIND.THREE;   break;
            case GAME_KIND.THREE :  SingletonMonoBehaviour<StageManager>.Instance._gameKind = GAME_KIND.ONE;     break;
        }

        SingletonMonoBehaviour<IngameUIController>.Instance.SetGameModeInfo();
        SingletonMonoBehaviour<GameManager>.Instance._playData.SetGameKind(SingletonMonoBehaviour<StageManager>.Instance._gameKind);
        SingletonMonoBehaviour<GameManager>.Instance.SavePlayInfo();

        Close(string.Empty);

        // There are three ways to restart. With the age cleared, a higher score is first saved as
        // the best. With points above 0, EarlyPointProc is started with
        // StartNewGameCardChangeAction as its callback. Otherwise the restart runs directly.
        if(SingletonMonoBehaviour<UIVillage>.Instance.IsClearAge() == true)
        {
            if(SingletonMonoBehaviour<GameManager>.Instance._playData._bestScore < SingletonMonoBehaviour<StageManager>.Instance._point)
            {
                SingletonMonoBehaviour<GameManager>.Instance._playData.SetBestScore(SingletonMonoBehaviour<StageManager>.Instance._point);
                SingletonMonoBehaviour<GameManager>.Instance.SavePlayInfo();
            }
            StartNewGameCardChangeAction(true);
        }
        else if(SingletonMonoBehaviour<StageManager>.Instance._point > 0)
        {
            StartCoroutine(SingletonMonoBehaviour<IngameUIController>.Instance.EarlyPointProc(StartNewGameCardChangeAction, false));
        }
        else
        {
            StartNewGameCardChangeAction(true);
        }
    }

    /// <summary>
    /// Brightens the current age if there is one, then runs the age complete coroutine when the age
    /// was cleared, or else restarts the cards; value is unused.
    /// </summary>
    private void StartNewGameCardChangeAction(bool value)
    {
        if(null != SingletonMonoBehaviour<UIVillage>.Instance._currentAge)
        {
            SingletonMonoBehaviour<UIVillage>.Instance._currentAge.SetBrightColor();
        }

        if(SingletonMonoBehaviour<IngameUIController>.Instance._isAgeClear == true)
        {
            StartCoroutine(SingletonMonoBehaviour<IngameUIController>.Instance.EarlyPointAgeCompletePorc());
        }
        else
        {
            SingletonMonoBehaviour<CardManager>.Instance.ReStart();
        }
    }

    /// <summary>
    /// Run by MessagePopupManager through the callback added in Open; it sets the status to PLAY
    /// rather than restoring an earlier one.
    /// </summary>
    private void CloseFunc(bool value)
    {
        SingletonMonoBehaviour<StageManager>.Instance.SetGameStatus(GAME_STATUS.PLAY);
        _popup.SetActive(false);
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(true);
    }

    /// <summary>
    /// Same as CloseFunc but also removes the callback added in Open; StartNewGameCardChange closes
    /// through this path.
    /// </summary>
    private void Close(string param)
    {
        SingletonMonoBehaviour<StageManager>.Instance.SetGameStatus(GAME_STATUS.PLAY);
        SingletonMonoBehaviour<MessagePopupManager>.Instance.DeleteCloseFunc();
        _popup.SetActive(false);
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(true);
    }
}
