using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class AppManager : MonoBehaviour { public void ExecuteOnMainThread(Action action) { } }
