using System.Collections;
using UnityEngine;

/// <summary>
/// A pooled effect object: shown where it is placed, back in its pool when the effect ends.
/// </summary>
public class CObject : MonoBehaviour
{
    public POOL_NAME _poolName;
    public float _lifeTime = 0.5f;

    private Transform _pool;

    public void SetPosition(Vector3 position, Transform parent)
    {
        _pool = transform.parent;
        transform.SetParent(parent);
        transform.position = position;
        gameObject.SetActive(true);
        StartCoroutine(ReturnPool());
    }

    private IEnumerator ReturnPool()
    {
        float time = 0f;
        while (time < _lifeTime)
        {
            time += Time.unscaledDeltaTime;
            yield return null;
        }
        gameObject.SetActive(false);
        transform.SetParent(_pool);
    }
}
