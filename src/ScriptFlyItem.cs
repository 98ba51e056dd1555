using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ScriptFlyItem : MonoBehaviour { public void init_fly(MonoBehaviour sender, Vector3 start, Vector3 end, string itemId, EventDelegate endEvent) { } }
