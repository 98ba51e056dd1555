// Stand-in for NGUI's EventDelegate: a call kept in a list (a button's onClick, a tween's onFinished).
// Made from a plain callback, or from a target and a method name resolved by reflection when it runs;
// each parameter is a given object, or an object's field read at call time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public Parameter() { }
        public Parameter(UnityEngine.Object obj) { this.obj = obj; }

        public object value
        {
            get
            {
                if (string.IsNullOrEmpty(this.field) || (object)obj == null) return obj;

                for (Type _type = obj.GetType(); _type != null; _type = _type.BaseType)
                {
                    FieldInfo _field = _type.GetField(this.field, FLAGS);
                    if (_field != null) return _field.GetValue(obj);
                }
                return null;
            }
        }
    }

    const BindingFlags FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    [SerializeField] MonoBehaviour m_Target;
    [SerializeField] string m_MethodName;
    Callback m_Callback;

    public Parameter[] parameters;

    public EventDelegate(Callback call)
    {
        m_Callback = call;
        parameters = new Parameter[0];
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        m_Target = target;
        m_MethodName = methodName;

        MethodInfo _method = Find_Method();
        parameters = new Parameter[_method == null ? 0 : _method.GetParameters().Length];
        for (int i = 0; i < parameters.Length; ++i) parameters[i] = new Parameter();
    }

    MethodInfo Find_Method()
    {
        if ((object)m_Target == null || m_MethodName == null) return null;

        return Loop.Method(m_Target.GetType(), m_MethodName);
    }

    public void Execute()
    {
        if (m_Callback != null)
        {
            m_Callback();
            return;
        }

        // a destroyed target is skipped
        if (!m_Target) return;

        MethodInfo _method = Find_Method();
        if (_method == null)
        {
            Debug.LogError("EventDelegate: no method " + m_MethodName + " on " + m_Target.GetType().Name);
            return;
        }

        object[] _args = new object[_method.GetParameters().Length];
        for (int i = 0; i < _args.Length && i < parameters.Length; ++i)
        {
            if (parameters[i] != null) _args[i] = parameters[i].value;
        }
        _method.Invoke(m_Target, _args);
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        // Contains here matches only the same instance, since Equals is not overridden. NGUI's
        // EventDelegate compares target and method name, so Add there also skips a different
        // delegate that makes the same call.
        if (list == null || ev == null || list.Contains(ev)) return;
        list.Add(ev);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;

        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null) list[i].Execute();
        }
    }
}
