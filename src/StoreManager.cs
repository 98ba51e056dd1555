using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class StoreManager
{
    public string GetLocalizedPrice(string productKey) => null;
    public MolPayStoreManager GetMolPayStore() => null;
    public void BuyItem(string productKey, Transform loadingParent, Action<PaymentResult> complete) { }
    public void Restore(Action<StoreRestoreResult> complete, Action<RestoreProductParam> productRestored) { }
}
