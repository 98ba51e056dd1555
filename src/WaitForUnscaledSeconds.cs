using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WaitForUnscaledSeconds : IEnumerator
{
    public WaitForUnscaledSeconds(float seconds) { }
    public object Current => null;
    public bool MoveNext() => false;
    public void Reset() { }
}
