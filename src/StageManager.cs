/// <summary>
/// The state of the game on the table: its status, its draw kind and its points.
/// </summary>
public class StageManager : SingletonMonoBehaviour<StageManager>
{
    public GAME_STATUS _gameStatus { get; private set; }
    public GAME_KIND _gameKind { get; set; }
    public int _point { get; private set; }
    public bool _isGameGiveUp { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        _gameKind = GameManager.Instance._playData._gameKind;
    }

    public void SetGameStatus(GAME_STATUS status)
    {
        _gameStatus = status;
    }

    // Adds to the stage points.
    public void SetScore(int point)
    {
        _point += point;
    }

    public void SetGameGiveUp(bool value)
    {
        _isGameGiveUp = value;
    }

    /// <summary>
    /// A new deal: no points, not given up, in play.
    /// </summary>
    public void InitStage()
    {
        _point = 0;
        _isGameGiveUp = false;
        _gameStatus = GAME_STATUS.PLAY;
    }
}
