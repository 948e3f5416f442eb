using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The in-game HUD: item counts, the draw mode, the daily-mission icon, and the points that go to
/// the village when a game ends early.
/// </summary>
public class IngameUIController : SingletonMonoBehaviour<IngameUIController>
{
    public UILabel _hintLabel = null;
    public UILabel _undoLabel = null;
    public UILabel _shuffleLabel = null;
    public UILabel _gameModeLabel = null;
    public GameObject _missionIcon = null;
    public AnimationExtention _colorPaper = null;

    public bool _isAgeClear { get; private set; }

    private void Start()
    {
        SetHint();
        SetUndo();
        SetShuffle();
        SetGameModeInfo();
    }

    public void SetHint()
    {
        _hintLabel.text = GameManager.Instance._playData._hintItem.ToString();
    }

    public void SetUndo()
    {
        _undoLabel.text = GameManager.Instance._playData._undoItem.ToString();
    }

    public void SetShuffle()
    {
        _shuffleLabel.text = GameManager.Instance._playData._shuffleItem.ToString();
    }

    public void SetGameModeInfo()
    {
        _gameModeLabel.text = string.Format("DRAW {0}", StageManager.Instance._gameKind == GAME_KIND.ONE ? 1 : 3);
    }

    public void OffMissionIcon()
    {
        _missionIcon.SetActive(false);
    }

    /// <summary>
    /// Moves the stage points into the current age, keeps the best score, marks the age cleared
    /// when they clear it, saves, then calls back.
    /// </summary>
    public IEnumerator EarlyPointProc(Action<bool> action, bool isGameClear)
    {
        yield return null;

        int point = StageManager.Instance._point;
        StageManager.Instance.SetScore(-point);

        CPlayData playData = GameManager.Instance._playData;
        playData.SetAgePoint(playData._agePoint + point);
        if (playData._bestScore < point)
            playData.SetBestScore(point);

        if (UIVillage.Instance.IsClearAge())
            _isAgeClear = true;

        GameManager.Instance.SavePlayInfo();
        action(true);
    }

    /// <summary>
    /// Moves to the next age (the last one stays, cleared), then deals a new game.
    /// </summary>
    public IEnumerator EarlyPointAgeCompletePorc()
    {
        yield return null;

        CPlayData playData = GameManager.Instance._playData;
        if (FastEnumConvert.ToInt32(playData._ageKind) < Enum.GetValues(typeof(AGE_KIND)).Length - 1)
        {
            playData.SetAgeKind(playData._ageKind + 1);
            playData.SetAgePoint(0);
            UIVillage.Instance.SetCurrentAge();
        }
        _isAgeClear = false;

        GameManager.Instance.SavePlayInfo();
        CardManager.Instance.ReStart();
    }
}
