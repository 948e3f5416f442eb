// Stand-in for NGUI, the UI kit the game's screens are built with: labels, sprites, sliders,
// clipped scroll panels and the spring that moves a panel to a place over a few frames.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
}

public class UILabel : UIWidget
{
    public string text { get; set; } = string.Empty;
}

public class UISprite : UIWidget
{
}

public class UISlider : MonoBehaviour
{
    public float value { get; set; }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;
}

/// <summary>
/// A clipped panel: the clip region is centre (x, y) and size (z, w); moving the panel shifts the
/// clip offset the other way, so the clipped area stays where it is on screen.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    public Vector4 finalClipRegion => new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
    public GameObject cachedGameObject => gameObject;
    public Transform cachedTransform => transform;
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        var spring = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    /// <summary>
    /// Eases the panel toward the target in real time, so it also moves while the game is paused.
    /// </summary>
    private void Update()
    {
        var panel = GetComponent<UIPanel>();
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)Math.Exp(-strength * Time.unscaledDeltaTime));
        if ((target - after).magnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
    }
}
