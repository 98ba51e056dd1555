using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ScriptPopupEyeCatch : MonoBehaviour { public void Init(bool isFadeOut, string moveScene) { } }
