using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class AppManager : MonoBehaviour
{
    private readonly List<Action> m_Actions = new List<Action>();

    // SDK answers may come from other threads: run them in the next frame's Update
    public void ExecuteOnMainThread(Action action)
    {
        lock (m_Actions)
        {
            m_Actions.Add(action);
        }
    }

    void Update()
    {
        Action[] _actions;
        lock (m_Actions)
        {
            _actions = m_Actions.ToArray();
            m_Actions.Clear();
        }
        foreach (Action _action in _actions)
        {
            _action();
        }
    }
}
