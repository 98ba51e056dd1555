/*
 * A coroutine that yields this object resumes once realtimeSinceStartup passes the end time fixed
 * when it was constructed.
 */
using System.Collections;
using UnityEngine;

// Time.timeScale 와 상관없이 실제 시간으로 기다림
public class WaitForUnscaledSeconds : IEnumerator
{
    private float m_end_time;

    public WaitForUnscaledSeconds(float _seconds)
    {
        m_end_time = Time.realtimeSinceStartup + _seconds;
    }

    public object Current
    {
        get
        {
            return null;
        }
    }

    public bool MoveNext()
    {
        // Zero or negative seconds end the wait on the first check.
        return Time.realtimeSinceStartup < m_end_time;
    }

    public void Reset()
    {
    }
}
