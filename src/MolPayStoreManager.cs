using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MolPayStoreManager { public void BuyMolPinPay(int amount, string currencyName, Action<MolPayResult> complete) { } }
