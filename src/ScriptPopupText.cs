using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ScriptPopupText : MonoBehaviour
{
    public void init_ok(MonoBehaviour sender, string okMethod, string okReturn, string title, string text, string order, bool isMultiLine, bool isRed) { }
}
