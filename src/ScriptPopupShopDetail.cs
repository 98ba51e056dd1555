using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ScriptPopupShopDetail : MonoBehaviour { public void InvenDetail_Init(GameObject parent, JsonData data, Dictionary<int, JsonData> priceDb) { } }
