/*
 * Clicking this object makes CardManager reset the appearing card, passing false.
 */
using UnityEngine;

public class AppearCard : MonoBehaviour
{
    private void OnClick()
    {
        SingletonMonoBehaviour<CardManager>.Instance.ResetAppearCard(false);
    }
}
