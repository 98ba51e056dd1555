using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class UFO : MonoBehaviour { public void ResetSetting() { } }
