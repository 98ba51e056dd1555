/*
 * Calls listeners by the exact runtime type of the event passed to Trigger, in the order they were
 * registered. Each typed Action is stored together with an object-taking wrapper that casts back.
 * UnregisterListenerAll removes listeners by their delegate Target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class EventSystemManager
{
    // by event type: each listener as given (its Target is its owner) and as called
    private readonly Dictionary<Type, List<KeyValuePair<Delegate, Action<object>>>> m_Listeners = new Dictionary<Type, List<KeyValuePair<Delegate, Action<object>>>>();

    public void Trigger(object e)
    {
        List<KeyValuePair<Delegate, Action<object>>> _listeners;
        // Lookup uses GetType, so a derived event does not reach listeners registered for its base
        // type. Null events and types with no listeners are ignored.
        if (e == null || !m_Listeners.TryGetValue(e.GetType(), out _listeners))
        {
            return;
        }
        // The copy lets a listener register or unregister during dispatch; a listener removed
        // mid-dispatch still gets this event.
        foreach (KeyValuePair<Delegate, Action<object>> _listener in _listeners.ToArray())
        {
            _listener.Value(e);
        }
    }

    public void RegisterListener<T>(Action<T> listener)
    {
        List<KeyValuePair<Delegate, Action<object>>> _listeners;
        if (!m_Listeners.TryGetValue(typeof(T), out _listeners))
        {
            _listeners = new List<KeyValuePair<Delegate, Action<object>>>();
            m_Listeners.Add(typeof(T), _listeners);
        }
        // Nothing checks for duplicates: registering the same listener twice calls it twice.
        _listeners.Add(new KeyValuePair<Delegate, Action<object>>(listener, p => listener((T)p)));
    }

    public void UnregisterListenerAll(object owner)
    {
        foreach (List<KeyValuePair<Delegate, Action<object>>> _listeners in m_Listeners.Values)
        {
            // Removes only delegates whose Target is owner, such as owner's instance methods.
            // Passing null removes every static-method listener.
            _listeners.RemoveAll(p => p.Key.Target == owner);
        }
    }
}
