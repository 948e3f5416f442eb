using System.Collections;
using UnityEngine;

// 애니메이션 확장 클래스입니다.
public class AnimationExtention : MonoBehaviour
{
    #region 변수목록
    public Animation _animation { get; private set; }    // 애니메이션 컴포넌트입니다.
    public bool _isPlaying { get; private set; }    // 애니메이션이 진행되고 있는지에 대한 여부를 나타내는 변수입니다.
    private string _clipname;    // 애니메이션 클립 이름에 대한 변수입니다.
    public bool _isUseTimeScale;    // 타임스케일 사용 여부입니다.
    public bool _playAutomaticaly;    // 활성화 시 자동 플레이 여부입니다.
    private IEnumerator _playProc;    // 플레이 시 코루틴 처리 변수입니다.
    private float _speed = 1.0f;    // 애니메이션 배속 변수입니다.
    #endregion

    #region 생성 시 함수
    private void Awake()    // 처음 시작 시 실행되는 함수입니다.
    {
        _animation = transform.GetComponent<Animation>();
        if (null == _animation)
            return;
        // Expects a default clip on the Animation component; the method stops early only when the
        // component itself is missing.
        _clipname = _animation.clip.name;

        if (_playAutomaticaly)
        {
            _playProc = PlayAnimation();
            StartCoroutine(_playProc);
        }   
    }
    #endregion

    #region 플레이 관련 함수목록
    public void Play()    // 플레이를 시키는 함수입니다.
    {
        // Each Play resets the speed to 1, so SetSpeed must be called after Play to take effect.
        _speed = 1.0f;
        if (_playProc != null)
            StopCoroutine(_playProc);
        _playProc = PlayAnimation();
        StartCoroutine(_playProc);
    }

    public void SetSpeed(float speed)    // 애니메이션 배속을 시키는 함수입니다.
    {
        _speed = speed;
    }

    public void Stop()    // 애니메이션을 멈추는 함수입니다.
    {
        if (_playProc != null)
            StopCoroutine(_playProc);
        _isPlaying = false;
        _animation.Stop();
        _speed = 1f;
    }

    public void Play(string clip)    // 해당 클립을 재생하는 함수입니다.
    {
        _clipname = clip;
        _speed = 1.0f;
        if (_playProc != null)
            StopCoroutine(_playProc);
        _playProc = PlayAnimation();
        StartCoroutine(_playProc);
    }

    IEnumerator PlayAnimation()    // 애니메이션을 재생시키기 위한 코루틴 함수입니다.
    {
        if (!_isUseTimeScale)
        {
            AnimationState _currState = _animation[_clipname];    // 애니메이션 클립 이름을 찾아서 넣어줍니다.
            _isPlaying = true;    // 재생 중이라는 변수를 true로 만들어줍니다.
            float _progressTime = 0f;    // 재생될 시간입니다.
            float _timeAtLastFrame = 0f;    // 마지막 프레임 시간입니다.
            float _timeAtCurrentFrame = 0f;    // 현재 프레임 시간입니다.
            float deltaTime = 0f;    // 현재 시간과 프레임 시간의 차이입니다.

            _animation.Play(_clipname);    // 애니메이션을 재생시키고,
            _timeAtLastFrame = Time.realtimeSinceStartup;    // 타임스케일을 지나간 시간으로 설정시킵니다.

            while (_isPlaying)    // 재생중일 때,
            {
                // Advances using real time so the animation still plays while Time.timeScale is 0,
                // for example in a paused menu.
                _timeAtCurrentFrame = Time.realtimeSinceStartup;    // 매번 프레임마다 실제 시간을 저장시킵니다.
                deltaTime = (_timeAtCurrentFrame - _timeAtLastFrame) * _speed;    // 현재 프레임 시간과 마지막 프레임 시간을 배속해서 델타타임에 넣어줍니다.
                _timeAtLastFrame = _timeAtCurrentFrame;    // 마지막 프레임 시간을 현재 프레임 시간으로 바꿔줍니다.
                _progressTime += deltaTime;    // 델타타임 시간을 프레임 동안의 딜레이 시간에 넣어줍니다.

                // The state is driven manually by normalized time and then sampled, instead of
                // letting the animation component advance with scaled time.
                _currState.normalizedTime = _progressTime / _currState.length;    // 딜레이 시간 / 현재 재생상태에 있는 애니메이션의 총 재생시간을 현재 재생상태의 재생시간에 넣어줍니다.
                _animation.Sample();    // 샘플링(프레임별로 캡처)을 시킵니다.

                if (_progressTime >= _currState.length)    // 프로그레스 타임이, 재생상태의 재생시간과 같아질 때,
                {
                    if (_currState.wrapMode != WrapMode.Loop)  // 랩상태가 로프 상태가 아닐 때,
                        _isPlaying = false;    // 재생되고 있지 않게 만들고,
                    else    // 랩상태가 로프 상태일 때,
                        _progressTime = 0f;    // 지나간 시간을 없애줍니다.
                }
                yield return new WaitForEndOfFrame();

            }
            yield return null;
        }
        else
            _animation.Play(_clipname);

        _speed = 1.0f;    // 스피드 배속을 1배속으로 초기화시키고,
        _playProc = null;    // 코루틴 변수를 없애줍니다.
    }
    #endregion
}
