using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class RankingEmailReceiver : MonoBehaviour { public void LoadMailList(int start, int count) { } }
