using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ScriptPopupAttendance : MonoBehaviour { public void Init_Callback(MonoBehaviour sender, string method, string ret) { } }
