// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition) and UIPlayTween: a tween runs
// over its duration while enabled (one that is enabled at start plays forward), then sets its end
// value, disables itself and runs onFinished. UIPlayTween plays its target's tweens and runs
// onFinished once they are all done.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float m_fFactor;
    bool m_isForward = true;
    // real time, so a tween plays while the game is paused (time scale 0)
    float m_fRealTime;

    protected void OnEnable()
    {
        m_fRealTime = Time.realtimeSinceStartup;
    }

    protected void Update()
    {
        float _now = Time.realtimeSinceStartup;
        float _delta = _now - m_fRealTime;
        m_fRealTime = _now;

        float _step = duration > 0f ? _delta / duration : 1f;
        m_fFactor += m_isForward ? _step : -_step;

        if ((m_isForward && m_fFactor >= 1f) || (!m_isForward && m_fFactor <= 0f))
        {
            m_fFactor = m_isForward ? 1f : 0f;
            Sample(m_fFactor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        Sample(m_fFactor);
    }

    protected abstract void Sample(float factor);

    public void Play(bool forward)
    {
        m_isForward = forward;
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    public void ResetToBeginning()
    {
        m_fFactor = m_isForward ? 0f : 1f;
        Sample(m_fFactor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        float _alpha = from + (to - from) * factor;

        UIWidget _widget = GetComponent<UIWidget>();
        if (_widget != null) _widget.alpha = _alpha;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class UIPlayTween : MonoBehaviour
{
    // the object whose tweens play (this object when none)
    public GameObject tweenTarget;
    // the view's setting: Play(true) plays the tweens backwards (a close that undoes the opening)
    public bool reverse;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    List<UITweener> m_Playing;

    public void Play(bool forward)
    {
        GameObject _target = tweenTarget != null ? tweenTarget : gameObject;

        m_Playing = new List<UITweener>();
        UITweener _alpha = _target.GetComponent<TweenAlpha>();
        if (_alpha != null) m_Playing.Add(_alpha);
        UITweener _position = _target.GetComponent<TweenPosition>();
        if (_position != null) m_Playing.Add(_position);

        foreach (UITweener _tween in m_Playing) _tween.Play(forward != reverse);

        if (m_Playing.Count == 0)
        {
            m_Playing = null;
            Host.Later(() => { if (this) EventDelegate.Execute(onFinished); });
        }
    }

    void Update()
    {
        if (m_Playing == null) return;

        foreach (UITweener _tween in m_Playing)
        {
            if (_tween && _tween.enabled) return;
        }
        m_Playing = null;
        EventDelegate.Execute(onFinished);
    }
}
