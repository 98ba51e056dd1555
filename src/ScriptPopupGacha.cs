using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ScriptPopupGacha : MonoBehaviour { public void Init(string title, string kind) { } }
