/*
 * Runs a daily set of three missions drawn from four kinds, with targets read from the mission
 * table for the player's current level, and shows their progress in a popup. Awake loads the
 * targets and draws the rows. ScriptOpen calls Init, which makes a new set when the stored
 * deadline has passed; otherwise the popup reopens only if all three missions are cleared and the
 * reward is unclaimed. RefreshDailyMissionValue(int, float) adds one game's result to the saved
 * progress and then calls the parameterless overload, which redraws the rows, counts cleared
 * missions and toggles the reward button. Both close paths restore the game status saved on open.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class UIDailyMission : SingletonMonoBehaviour<UIDailyMission>
{
    public GameObject       _popup              = null;

    /// <summary>
    /// Row widgets, indexed 0 to 2 by the order of the chosen missions among point, continue win,
    /// time attack and wins in a row; an unchosen kind takes no row.
    /// </summary>
    public UILabel[]        _title              = null;
    public UILabel[]        _pointsLabel        = null;
    public UISlider[]       _sliders            = null;
    public UISprite[]       _numberBg           = null;

    public UIButtonClick    _getBtn             = null;
    public UISprite         _lockSpr            = null;

    public UILabel          _missionCountLabel  = null;

    /// <summary>
    /// Targets for the four mission kinds, loaded by SetLevelData from the column for the current
    /// mission level; time attack progress counts toward a fixed 3, with _timeAttack as its time
    /// limit.
    /// </summary>
    private int _point                          = 0;
    private int _continueWin                    = 0;
    private int _timeAttack                     = 0;
    private int _winsInARow                     = 0;
    /// <summary>
    /// Cleared-row count, kept only in memory: NewMission sets it to 0 and RefreshDailyMissionValue
    /// raises it once per row, guarded by _missionClear.
    /// </summary>
    private int _missionCount                   = 0;

    /// <summary>
    /// One flag per row, so a row that stays cleared across many refreshes adds to _missionCount
    /// only once.
    /// </summary>
    private bool[]          _missionClear       = null;

    private StringBuilder   _sb                 = new StringBuilder();
    /// <summary>
    /// _colors[0] marks a row still in progress and _colors[1] a cleared row, for both the title
    /// and the number background.
    /// </summary>
    private Color[]         _colors             = new Color[]   { new Color(0.616f, 0.616f, 0.616f, 1.0f),
      new Color(0.121f, 0.823f, 0.815f, 1.0f)};

    /// <summary>
    /// Game status seen when the popup opened, put back by both close paths.
    /// </summary>
    private GAME_STATUS _preStatus;

    public GameObject  _airPenguinBanner = null;

    protected override void Awake()
    {
        // _missionClear must exist before RefreshDailyMissionValue, which indexes it, and the
        // targets are loaded first so the first redraw divides by loaded values. After a restart
        // this redraw also rebuilds _missionCount from saved progress.
        base.Awake();
        SetLevelData();
        _missionClear = new bool[3];
        RefreshDailyMissionValue();
    }

    private void SetLevelData()
    {
        // A stored level of 0 is replaced by 1 and saved before any column name is built.
        if (SingletonMonoBehaviour<GameManager>.Instance._playData._dailyMissionLevel == 0)
        {
            SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyMissionLevel(1);
            SingletonMonoBehaviour<GameManager>.Instance.SavePlayInfo();
        }

        List<Hashtable> GameDataList = SingletonMonoBehaviour<GameData>.Instance.GetGameData("select * from mission");
        for (int i = 0; i < GameDataList.Count; ++i)
        {
            // Each row's id selects which target it fills; ids other than 0 to 3 are ignored, and
            // a later row with the same id overwrites an earlier one.
            int _id = Convert.ToInt32(GameDataList[i]["id"].ToString());
            _sb.Length = 0;
            // The column name follows the mission level, e.g. level 2 reads destparam2 from every
            // row.
            _sb.AppendFormat("destparam{0}", SingletonMonoBehaviour<GameManager>.Instance._playData._dailyMissionLevel);
            switch (_id)
            {
                case 0:
                    _point = Convert.ToInt32(GameDataList[i][_sb.ToString()].ToString());
                    break;
                case 1:
                    _continueWin = Convert.ToInt32(GameDataList[i][_sb.ToString()].ToString());
                    break;
                case 2:
                    _timeAttack = Convert.ToInt32(GameDataList[i][_sb.ToString()].ToString());
                    break;
                case 3:
                    _winsInARow = Convert.ToInt32(GameDataList[i][_sb.ToString()].ToString());
                    break;
            }
        }
    }

    public void ScriptOpen()
    {
        // Init returns true only when it has just made a new set; the popup is then shown at once.
        if(Init())
        {
            SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(false);
            _preStatus = SingletonMonoBehaviour<StageManager>.Instance._gameStatus;
            SingletonMonoBehaviour<StageManager>.Instance.SetGameStatus(GAME_STATUS.POPUP);
            SingletonMonoBehaviour<MessagePopupManager>.Instance.AddCloseFunc(CloseFunc);
            _popup.SetActive(true);

            // The banner appears only while the remote flag is on and the player has not yet
            // clicked it, see OnClickAirPenguinUrl.
            if(SingletonMonoBehaviour<FireBaseDatabaseManager>.Instance._isAirPenguinBannerOn == true 
            && SingletonMonoBehaviour<GameManager>.Instance._playData._isAirPenguinBanner == false)
            {
                _airPenguinBanner.SetActive(true);
            }
        }
        else
        {
            // No new set: the popup opens only if all three missions are cleared and the reward is
            // unclaimed.
            CheckReward();
        }
    }

    /// <summary>
    /// Same opening steps as ScriptOpen plus a redraw; reached from CheckReward.
    /// </summary>
    private void Open(string param)
    {
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(false);
        _preStatus = SingletonMonoBehaviour<StageManager>.Instance._gameStatus;
        SingletonMonoBehaviour<StageManager>.Instance.SetGameStatus(GAME_STATUS.POPUP);
        RefreshDailyMissionValue();
        SingletonMonoBehaviour<MessagePopupManager>.Instance.AddCloseFunc(CloseFunc);
        _popup.SetActive(true);
        if(SingletonMonoBehaviour<FireBaseDatabaseManager>.Instance._isAirPenguinBannerOn == true 
        && SingletonMonoBehaviour<GameManager>.Instance._playData._isAirPenguinBanner == false)
        {
            _airPenguinBanner.SetActive(true);
        }
    }

    private bool Init()
    {
        // The stored value holds the ticks of the deadline, set to one day after the local time at
        // which the current set was made.
        DateTime missionTime = new DateTime(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyMissionTime);
        DateTime nowTime = SingletonMonoBehaviour<GameManager>.Instance.GetLocalTime();

        // 0 means no set was ever made, so one is made at once.
        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyMissionTime == 0)
        {
            SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyMissionTime(nowTime.AddDays(1).Ticks);
            NewMission();
            return true;
        }

        // Date parts are compared one at a time and the time of day is ignored. Example: a set
        // made on March 10 at 09:00 stores March 11 09:00; at March 11 08:00 the Day, Month and
        // Year are none behind, so a new set is made. On March 10 the Day is behind and neither
        // Month nor Year is ahead, so only a redraw runs.
        if(nowTime.Day >= missionTime.Day)
        {
            if(nowTime.Month >= missionTime.Month && nowTime.Year >= missionTime.Year)
            {
                SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyMissionTime(nowTime.AddDays(1).Ticks);
                NewMission();
                return true;
            }
            else if(nowTime.Year > missionTime.Year)
            {
                SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyMissionTime(nowTime.AddDays(1).Ticks);
                NewMission();
                return true;
            }
            else
            {
                RefreshDailyMissionValue();
            }
        }
        else
        {
            // The Day is behind the deadline, so a new set is made only when the month or the year
            // has moved past the deadline's, e.g. deadline March 31 and now April 2.
            if(nowTime.Month > missionTime.Month)
            {
                SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyMissionTime(nowTime.AddDays(1).Ticks);
                NewMission();
                return true;
            }                
            else if(nowTime.Year > missionTime.Year)
            {
                SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyMissionTime(nowTime.AddDays(1).Ticks);
                NewMission();
                return true;
            }
            else
            {
                RefreshDailyMissionValue();
            }
        }
        return false;
    }

    public void CheckReward()
    {
        // _missionCount is only current after a RefreshDailyMissionValue call, which Init makes in
        // every branch that returns false.
        if(_missionCount >= 3 && SingletonMonoBehaviour<GameManager>.Instance._playData._isGetRewardDailyMission == false)
        {
            RefreshDailyMissionValue();
            Open(string.Empty);
        }
    }

    private void NewMission()
    {
        // The mission level follows the age, as the age kind number plus one; the targets are then
        // reloaded for that level.
        SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyMissionLevel(FastEnumConvert.ToInt32(SingletonMonoBehaviour<GameManager>.Instance._playData._ageKind) + 1);
        SetLevelData();
        SingletonMonoBehaviour<GameManager>.Instance._playData.InitDailyMisstion();
        List<int> missionNumberList = new List<int>(4);

        // Draws three of the four mission numbers without repeats: pick a random index into the
        // remaining list, set the matching flag, then remove that entry. E.g. from {0,1,2,3} index
        // 2 picks 2, leaving {0,1,3}.
        for(int i = 0; i < 4; ++i)
        {
            missionNumberList.Add(i);
        }

        int randomMissionNumber = 0;
        for(int i = 0; i < 3; ++i)
        {
            randomMissionNumber = UnityEngine.Random.Range(0, missionNumberList.Count);
            switch((DAILY_MISSION)missionNumberList[randomMissionNumber])
            {
                case DAILY_MISSION.POINT :                  SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyPoint(true);             break;
                case DAILY_MISSION.CONTINUE_WIN :           SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyContinueWin(true);       break;
                case DAILY_MISSION.TIMEATTACK :             SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyTimeAttack(true);        break;
                case DAILY_MISSION.WINS_IN_A_ROW :          SingletonMonoBehaviour<GameManager>.Instance._playData.SetDailyWinsInARow(true);        break;
            }
            missionNumberList.RemoveAt(randomMissionNumber);
        }

        // Rows are filled in a fixed kind order, skipping unchosen kinds, so with point, time
        // attack and wins in a row chosen, those take rows 0, 1 and 2. Sliders start at 0 and
        // colors at _colors[0].
        int index = 0;
        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyPoint == true)
        {
            _sb.Length = 0;
            _sb.AppendFormat(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(97), _point);
            _title[index].text = _sb.ToString();
            _sliders[index].value = 0.0f;
            _numberBg[index].color = _colors[0];
            _sb.Length = 0;
            _sb.AppendFormat("{0:#,##0} / {1:#,##0}", SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyPoint, _point);
            _pointsLabel[index].text   = _sb.ToString();
            _title[index].color = _colors[0];
            ++index;
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyContinueWin == true)
        {
            _sb.Length = 0;
            _sb.AppendFormat(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(98), _continueWin);
            _title[index].text = _sb.ToString();
            _sliders[index].value = 0.0f;
            _numberBg[index].color = _colors[0];
            _sb.Length = 0;
            _sb.AppendFormat("{0:#,##0} / {1:#,##0}", SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyContinueWin, _continueWin);
            _pointsLabel[index].text   = _sb.ToString();
            _title[index].color = _colors[0];
            ++index;
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyTimeAttack == true)
        {
            _sb.Length = 0;
            // Time attack is shown against a fixed count of 3; _timeAttack is only passed to the
            // message.
            _sb.AppendFormat(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(99), _timeAttack, 3);
            _title[index].text = _sb.ToString();
            _sliders[index].value = 0.0f;
            _numberBg[index].color = _colors[0];
            _sb.Length = 0;
            _sb.AppendFormat("{0:#,##0} / {1:#,##0}", SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyTimeAttack, 3);
            _pointsLabel[index].text   = _sb.ToString();
            _title[index].color = _colors[0];
            ++index;
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyWinsInARow == true)
        {
            _sb.Length = 0;
            _sb.AppendFormat(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(100), _winsInARow);
            _title[index].text = _sb.ToString();
            _sliders[index].value = 0.0f;
            _numberBg[index].color = _colors[0];
            _sb.Length = 0;
            _sb.AppendFormat("{0:#,##0} / {1:#,##0}", SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyWinsInARow, _winsInARow);
            _pointsLabel[index].text   = _sb.ToString();
            _title[index].color = _colors[0];
            ++index;
        }

        // The reward button is hidden for a fresh set, and the clear flags and count are reset so
        // earlier clears do not count toward it.
        SwitchRewardBtn(false);
        SingletonMonoBehaviour<GameManager>.Instance.SavePlayInfo();

        for(int i = 0; i < _missionClear.Length; ++i)
        {
            _missionClear[i] = false;
        }

        _missionCount = 0;
        _sb.Length                  = 0;
        _sb.AppendFormat("{0}/[7A6161FF]{1}[-]", _missionCount, 3);
        _missionCountLabel.text     = _sb.ToString();
    }

    /// <summary>
    /// Redraws every chosen row from saved progress in the same order as NewMission and recounts
    /// cleared rows. The slider is current over target, e.g. 1,500 of 3,000 points gives 0.5.
    /// </summary>
    public void RefreshDailyMissionValue()
    {
        int index = 0;
        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyPoint == true)
        {
            _sb.Length = 0;
            _sb.AppendFormat(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(97), _point);
            _title[index].text = _sb.ToString();
            _sliders[index].value = (float)SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyPoint / _point;
            _sb.Length = 0;
            _sb.AppendFormat("{0:#,##0} / {1:#,##0}", SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyPoint, _point);
            _pointsLabel[index].text   = _sb.ToString();
            // Reaching the target colors the row with _colors[1] and counts it once; a row below
            // target keeps or returns to _colors[0].
            if(SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyPoint >= _point)
            {
                _numberBg[index].color = _colors[1];
                _title[index].color = _colors[1];
                if(_missionClear[index] == false)
                {
                    ++_missionCount;
                    _missionClear[index] = true;
                }
            }
            else
            {
                _numberBg[index].color = _colors[0];
                _title[index].color = _colors[0];
            }
            ++index;
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyContinueWin == true)
        {
            _sb.Length = 0;
            _sb.AppendFormat(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(98), _continueWin);
            _title[index].text = _sb.ToString();
            _sliders[index].value = (float)SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyContinueWin / _continueWin;
            _sb.Length = 0;
            _sb.AppendFormat("{0:#,##0} / {1:#,##0}", SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyContinueWin, _continueWin);
            _pointsLabel[index].text   = _sb.ToString();
            if(SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyContinueWin >= _continueWin)
            {
                _numberBg[index].color = _colors[1];
                _title[index].color = _colors[1];
                if(_missionClear[index] == false)
                {
                    ++_missionCount;
                    _missionClear[index] = true;
                }
            }
            else
            {
                _numberBg[index].color = _colors[0];
                _title[index].color = _colors[0];
            }
            ++index;
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyTimeAttack == true)
        {
            _sb.Length = 0;
            _sb.AppendFormat(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(99), _timeAttack, 3);
            _title[index].text = _sb.ToString();
            // Time attack progress is counted against 3, e.g. 2 qualifying games give about 0.67.
            _sliders[index].value = SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyTimeAttack / 3.0f;
            _sb.Length = 0;
            _sb.AppendFormat("{0:#,##0} / {1:#,##0}", SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyTimeAttack, 3);
            _pointsLabel[index].text   = _sb.ToString();
            if(SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyTimeAttack >= 3)
            {
                _numberBg[index].color = _colors[1];
                _title[index].color = _colors[1];
                if(_missionClear[index] == false)
                {
                    ++_missionCount;
                    _missionClear[index] = true;
                }
            }
            else
            {
                _numberBg[index].color = _colors[0];
                _title[index].color = _colors[0];
            }
            ++index;
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyWinsInARow == true)
        {
            _sb.Length = 0;
            _sb.AppendFormat(SingletonMonoBehaviour<MessageManager>.Instance.GetMessage(100), _winsInARow);
            _title[index].text = _sb.ToString();
            _sliders[index].value = (float)SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyWinsInARow / _winsInARow;
            _sb.Length = 0;
            _sb.AppendFormat("{0:#,##0} / {1:#,##0}", SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyWinsInARow, _winsInARow);
            _pointsLabel[index].text   = _sb.ToString();
            if(SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyWinsInARow >= _winsInARow)
            {
                _numberBg[index].color = _colors[1];
                _title[index].color = _colors[1];
                if(_missionClear[index] == false)
                {
                    ++_missionCount;
                    _missionClear[index] = true;
                }
            }
            else
            {
                _numberBg[index].color = _colors[0];
                _title[index].color = _colors[0];
            }
            ++index;
        }
        _sb.Length                  = 0;
        _sb.AppendFormat("{0}/[7A6161FF]{1}[-]", _missionCount, 3);
        _missionCountLabel.text     = _sb.ToString();

        // The button shows only when all three missions are cleared and the reward has not been
        // taken; otherwise the lock sprite is shown.
        if(_missionCount >= 3 && SingletonMonoBehaviour<GameManager>.Instance._playData._isGetRewardDailyMission == false)
        {
            SwitchRewardBtn(true);
        }
        else
        {
            SwitchRewardBtn(false);
        }
    }

    /// <summary>
    /// Records one game: point and time are applied to the progress of each chosen kind, then the
    /// rows are redrawn. Nothing changes once the reward has been taken.
    /// </summary>
    public void RefreshDailyMissionValue(int point, float time)
    {
        if(SingletonMonoBehaviour<GameManager>.Instance._playData._isGetRewardDailyMission == true)
        {
            return;
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyPoint == true)
        {
            // Progress is capped at the target, e.g. 2,800 + 500 with a target of 3,000 saves
            // 3,000.
            int currentPoint = Mathf.Min(SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyPoint + point, _point);
            SingletonMonoBehaviour<GameManager>.Instance._playData.SetCurrentDailyPoint(currentPoint);
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyContinueWin == true)
        {
            // Each call adds one, capped at the target.
            int currentContinueWin = Mathf.Min(SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyContinueWin + 1, _continueWin);
            SingletonMonoBehaviour<GameManager>.Instance._playData.SetCurrentDailyContinueWin(currentContinueWin);
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyTimeAttack == true)
        {
            // The limit is _timeAttack times 60, compared with time: e.g. _timeAttack 5 gives 300,
            // so 280 counts and 301 does not. The count is capped at 3.
            float timer = _timeAttack*60.0f;
            if(time <= timer)
            {
                int currentTimeAttack = Mathf.Min(SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyTimeAttack + 1, 3);
                SingletonMonoBehaviour<GameManager>.Instance._playData.SetCurrentDailyTimeAttack(currentTimeAttack);
            }
        }

        if(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyWinsInARow == true)
        {
            // Takes the larger of the stored streak value and saved progress, capped at the
            // target, so progress never drops when the streak ends; e.g. streak 2, progress 4 and
            // target 5 saves 4.
            int currentWinningStreak = Mathf.Min(Mathf.Max(SingletonMonoBehaviour<GameManager>.Instance._playData._dailyMissionWinningStreakPoint, SingletonMonoBehaviour<GameManager>.Instance._playData._currentDailyWinsInARow), _winsInARow);
            SingletonMonoBehaviour<GameManager>.Instance._playData.SetCurrentDailyWinsInARow(currentWinningStreak);
        }
        RefreshDailyMissionValue();
    }

    private void SwitchRewardBtn(bool value)
    {
        // The lock sprite is hidden when the button is turned on and shown when it is turned off.
        _lockSpr.enabled = !value;
        _getBtn.SetActive(value);
    }

    private void GetReward(string param)
    {
        // Closing first removes the registered close callback and restores the saved status before
        // the reward screen opens.
        Close(string.Empty);
        SingletonMonoBehaviour<UIReward>.Instance.Open(REWARD_KIND.DAILY_MISSION);
    }

    /// <summary>
    /// Run by MessagePopupManager through the callback added on open; unlike Close it does not call
    /// DeleteCloseFunc, and value is unused.
    /// </summary>
    private void CloseFunc(bool value)
    {
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(true);
        _popup.SetActive(false);
        _airPenguinBanner.SetActive(false);
        SingletonMonoBehaviour<StageManager>.Instance.SetGameStatus(_preStatus);
    }

    /// <summary>
    /// Removes the callback added on open, then undoes the opening steps the same way as CloseFunc.
    /// </summary>
    private void Close(string param)
    {
        SingletonMonoBehaviour<MessagePopupManager>.Instance.DeleteCloseFunc();
        SingletonMonoBehaviour<UIVillage>.Instance.SwitchParticleEffectAllAge(true);
        _popup.SetActive(false);
        _airPenguinBanner.SetActive(false);
        SingletonMonoBehaviour<StageManager>.Instance.SetGameStatus(_preStatus);
    }

    public void OnClickAirPenguinUrl()
    {
        _airPenguinBanner.SetActive(false);
        Application.OpenURL(SingletonMonoBehaviour<FireBaseDatabaseManager>.Instance._airPenguinUrl);

        // Saving the flag keeps the banner from appearing on later opens.
        SingletonMonoBehaviour<GameManager>.Instance._playData.SetAirPenguinBanner(true);
        SingletonMonoBehaviour<GameManager>.Instance.SavePlayInfo();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
