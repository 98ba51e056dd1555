using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class EventSystemManager
{
    private readonly Dictionary<Type, List<Delegate>> m_Listeners = new Dictionary<Type, List<Delegate>>();

    public void Trigger(object e)
    {
        List<Delegate> _listeners;
        if (e == null || !m_Listeners.TryGetValue(e.GetType(), out _listeners))
        {
            return;
        }
        foreach (Delegate _listener in _listeners.ToArray())
        {
            _listener.DynamicInvoke(e);
        }
    }

    public void RegisterListener<T>(Action<T> listener)
    {
        List<Delegate> _listeners;
        if (!m_Listeners.TryGetValue(typeof(T), out _listeners))
        {
            _listeners = new List<Delegate>();
            m_Listeners.Add(typeof(T), _listeners);
        }
        _listeners.Add(listener);
    }

    public void UnregisterListenerAll(object owner)
    {
        foreach (List<Delegate> _listeners in m_Listeners.Values)
        {
            _listeners.RemoveAll(p => p.Target == owner);
        }
    }
}
