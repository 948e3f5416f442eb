/*
 * Listens to Unity's log messages while enabled. On request, it opens a prefilled support email
 * holding the app version, device model, OS, the stored log text and the saved game data.
 */
using System.Text;

using UnityEngine;

public class ExceptionHandler : SingletonMonoBehaviour<ExceptionHandler>
{
    /// <summary>
    /// Builders for the body text and the mailto link, reused across calls and cleared at the start
    /// of each OutputData call.
    /// </summary>
    private StringBuilder _sb = new StringBuilder();
    private StringBuilder _emailSb = new StringBuilder();
    private const string _emailAddress = "support@gamestudio.example";
    private const string _subject = "Age of solitaire";
    private string _log;

    protected override void Awake()
    {
        base.Awake();
    }
    private void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a disabled or destroyed handler gets no
        // further log callbacks.
        Application.logMessageReceived += HandleProcess;
    }
    private void OnDisable()
    {
        Application.logMessageReceived -= HandleProcess;
    }
    private void HandleProcess(string condition, string stackTrace, LogType type)
    {
        switch (type)
        {
            case LogType.Assert:
                break;
            case LogType.Error:
                break;
            case LogType.Exception:
                break;
            case LogType.Log:
                break;
            case LogType.Warning:
                break;
        }
    }
    /// <summary>
    /// email로 현재 버전, 데이터, 로그, 핸드폰 model, os 정보를 전송한다.
    /// </summary>
    public void OutputData()
    {
        string subject = MyEscapeURL(_subject);
        _sb.Length = 0;
        _emailSb.Length = 0;
        string version = Application.version;
        string data = string.Empty;
        // The save data goes in only when an entry exists under the game manager's file name key,
        // otherwise the data field stays empty.
        if (EncryptedPlayerPrefs.HasKey(SingletonMonoBehaviour<GameManager>.Instance.FILENAME))
            data = EncryptedPlayerPrefs.GetString(SingletonMonoBehaviour<GameManager>.Instance.FILENAME);

        _sb.AppendFormat("Version : {0}\n\nModel : {1}\n\nOS : {2}\n\n________\n\nlog : {3}\n\ndata : {4}",
            version, SystemInfo.deviceModel, SystemInfo.operatingSystem, _log, data);
        _emailSb.AppendFormat("mailto:{0}?subject={1}&body={2}", _emailAddress, subject, MyEscapeURL(_sb.ToString()));
        Application.OpenURL(_emailSb.ToString());
    }
    private string MyEscapeURL(string url)
    {
        // EscapeURL encodes spaces as plus signs, which a mailto link does not read as spaces, so
        // they are swapped for %20.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
