using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The message popup, and the stack of the open popups' close handlers that the back key pops.
/// </summary>
public class MessagePopupManager : SingletonMonoBehaviour<MessagePopupManager>
{
    public GameObject _popup = null;
    public UILabel _title = null;
    public UILabel _message = null;

    private Action _okAction;
    private Stack<Action<bool>> _closeFuncs = new Stack<Action<bool>>();

    /// <summary>
    /// Shows the message; OK closes it and runs the first callback.
    /// </summary>
    public void PopupMessage(string title, string message, BUTTON_KIND kind, Action okAction = null, Action cancelAction = null, Action closeAction = null)
    {
        _okAction = okAction;
        _title.text = title;
        _message.text = message;
        _popup.SetActive(true);
    }

    private void ClickOk(string param)
    {
        _popup.SetActive(false);

        if (null != _okAction)
            _okAction();
    }

    public void AddCloseFunc(Action<bool> func)
    {
        _closeFuncs.Push(func);
    }

    public void DeleteCloseFunc()
    {
        if (_closeFuncs.Count > 0)
            _closeFuncs.Pop();
    }

    private void Update()
    {
        // The device's back key closes the popup opened last.
        if (Input.GetKeyDown(KeyCode.Escape) && _closeFuncs.Count > 0)
            _closeFuncs.Pop()(true);
    }
}
