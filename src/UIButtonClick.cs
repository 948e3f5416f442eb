using UnityEngine;

/// <summary>
/// A button: a click sends its function name, with its parameter, to its target.
/// </summary>
public class UIButtonClick : MonoBehaviour
{
    public GameObject _target = null;
    public string _functionName = null;
    public string _param = string.Empty;

    private void OnClick()
    {
        _target.SendMessage(_functionName, _param);
    }

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
