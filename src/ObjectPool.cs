/// <summary>
/// Hands out the scene's pooled objects that are not in use.
/// </summary>
public class ObjectPool : SingletonMonoBehaviour<ObjectPool>
{
    public CObject[] _objects = null;

    // Null when every object of that pool is in use.
    public CObject GetObject(POOL_NAME poolName)
    {
        for (int i = 0; i < _objects.Length; ++i)
        {
            if (_objects[i]._poolName == poolName && !_objects[i].gameObject.activeSelf)
                return _objects[i];
        }
        return null;
    }
}
