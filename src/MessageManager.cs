/*
 * Reads the message table into a dictionary in Awake, so GameData's connection must already be
 * open by then.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The texts of the message table, by id.
/// </summary>
public class MessageManager : SingletonMonoBehaviour<MessageManager>
{
    private Dictionary<int, string> _messages = new Dictionary<int, string>();

    protected override void Awake()
    {
        base.Awake();

        foreach (Hashtable row in GameData.Instance.GetGameData("select id, text from message"))
            _messages[Convert.ToInt32(row["id"])] = row["text"].ToString();
    }

    public string GetMessage(int id)
    {
        // An id that is missing from the table throws KeyNotFoundException.
        return _messages[id];
    }
}
