/*
 * Shows a reward popup for either the daily mission or a winning streak, and grants the reward
 * when the player claims it. Open stores the reward kind and the current game status, switches the
 * status to POPUP and turns off village particle effects. ClickReward uses that stored kind to
 * give items, saves, and then restores the stored status and the particles, so Open must run
 * first.
 */
using UnityEngine;

public class UIReward : SingletonMonoBehaviour<UIReward> {

	public GameObject _popup;

	public UILabel _title;
	public UILabel[] _itemCount;

	REWARD_KIND _kind;

	GAME_STATUS _preStatus;

	protected override void Awake(){
		base.Awake();
	}

	public void Open(REWARD_KIND kind){
		_kind = kind;

		string countString = string.Empty;

		switch(kind){
		case REWARD_KIND.DAILY_MISSION:
			// The "#,##0" format adds group separators, so a count of 1500 shows as "X 1,500".
			countString = string.Format("X {0:#,##0}", FireBaseDatabaseManager.Instance._dailyMissionRewardCount);

			// Every label in _itemCount shows the same count.
			for(int i=0; i<_itemCount.Length;i++){
				_itemCount[i].text = countString;
			}

			_title.text = MessageManager.Instance.GetMessage((int)MESSAGE_INDEX.REWARD);
			break;

		case REWARD_KIND.WINS_IN_A_ROWS:
			countString = string.Format("X {0:#,##0}", FireBaseDatabaseManager.Instance._winsInARowRewardCount);

			for(int i=0; i<_itemCount.Length;i++){
				_itemCount[i].text = countString;
			}

			_title.text = string.Format(MessageManager.Instance.GetMessage((int)MESSAGE_INDEX.WIN_IN_A_ROW), GameManager.Instance._playData._winningStreakPoint);

			break;
		}

		IngameUIController.Instance._colorPaper.Play();

		// The status is kept so ClickReward can return the game to it after the popup closes.
		_preStatus = StageManager.Instance._gameStatus;

		StageManager.Instance.SetGameStatus(GAME_STATUS.POPUP);

		_popup.SetActive(true);

		UIVillage.Instance.SwitchParticleEffectAllAge(false);
	}

	void ClickReward(string param){
		switch(_kind){
		case REWARD_KIND.DAILY_MISSION:
			// Hint, undo and shuffle items all get the same configured count for the kind chosen
			// in Open.
			GameManager.Instance._playData.SetHintItem(FireBaseDatabaseManager.Instance._dailyMissionRewardCount);
			GameManager.Instance._playData.SetUndoItem(FireBaseDatabaseManager.Instance._dailyMissionRewardCount);
			GameManager.Instance._playData.SetShuffleItem(FireBaseDatabaseManager.Instance._dailyMissionRewardCount);

			// Only the daily mission path marks its reward as claimed.
			GameManager.Instance._playData.SetGetRewardDailyMission(true);

			UIDailyMission.Instance.RefreshDailyMissionValue();

			IngameUIController.Instance.OffMissionIcon();

			AdjustManager.Instance.SendEvent(ADJUST_EVENT.DAILYMISSION);
			break;

		case REWARD_KIND.WINS_IN_A_ROWS:
			
			GameManager.Instance._playData.SetHintItem(FireBaseDatabaseManager.Instance._winsInARowRewardCount);
			GameManager.Instance._playData.SetUndoItem(FireBaseDatabaseManager.Instance._winsInARowRewardCount);
			GameManager.Instance._playData.SetShuffleItem(FireBaseDatabaseManager.Instance._winsInARowRewardCount);


			AdjustManager.Instance.SendEvent(ADJUST_EVENT.WINSINAROW);

			break;
		}

		// Refreshes the in-game item displays after the values change.
		IngameUIController.Instance.SetHint();
		IngameUIController.Instance.SetUndo();
		IngameUIController.Instance.SetShuffle();

		GameManager.Instance.SavePlayInfo(null);

		_popup.SetActive(false);

		StageManager.Instance.SetGameStatus(_preStatus);

		UIVillage.Instance.SwitchParticleEffectAllAge(true);

		if(FireBaseDatabaseManager.Instance._isDailyMissionFullbanner){
			AdmobManager.Instance.SetFullBanner(false); 
		}
	}

	protected override void OnDestroy(){
		
		base.OnDestroy();
	}
}
