using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WarnSprite : MonoBehaviour { public void ResetSpeed() { } }
