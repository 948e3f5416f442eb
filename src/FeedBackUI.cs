using UnityEngine;

/// <summary>
/// 타일에 표시할 UI를 설정한다.
/// </summary>
public class FeedBackUI : SingletonMonoBehaviour<FeedBackUI>
{
    private Transform _transform;
    private Ray _ray;
    private RaycastHit _hit;
    private Vector3 _touchPos;
    private CObject _feedObj;

    protected override void Awake()
    {
        base.Awake();

        // Cached so it can serve as the parent of every feedback object.
        _transform = transform;
    }
    /// <summary>
    /// 피드백 UI
    /// </summary>
    public void SetFeedBackUI(Vector2 pos, Camera cam)
    {
        // Without a camera the touch can't be converted, so no feedback is shown.
        if (null == cam)            return;

        // 터치한 2d 좌표를 3d 좌표로 변환하고 z 좌표는 0으로 설정
        _touchPos.x = pos.x;
        _touchPos.y = pos.y;
        _touchPos.z = 0;

        // The z component is zeroed again after conversion so the feedback sits on the world z=0
        // plane.
        _touchPos = cam.ScreenToWorldPoint(_touchPos);
        _touchPos.z = 0;

        // 피드백 UI 가져옴
        _feedObj = SingletonMonoBehaviour<ObjectPool>.Instance.GetObject(POOL_NAME.FEEDBACK);

        // 위치 설정 오브젝트 부모 설정
        if (null != _feedObj)
        {
            _feedObj.SetPosition(_touchPos, _transform);
            // Clearing the field keeps no reference to the pooled object after it has been placed.
            _feedObj = null;
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
