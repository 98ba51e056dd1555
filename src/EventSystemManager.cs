using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class EventSystemManager
{
    public void Trigger(object e) { }
    public void RegisterListener<T>(Action<T> listener) { }
    public void UnregisterListenerAll(object owner) { }
}
