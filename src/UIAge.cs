/*
 * An age's effect object and sprite, which SetBrightColor tints white.
 */
using UnityEngine;

public class UIAge : MonoBehaviour
{
    public GameObject _effect = null;
    public UISprite _sprite = null;

    public void SetBrightColor()
    {
        _sprite.color = Color.white;
    }
}
