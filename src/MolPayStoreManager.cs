/*
 * Buys through AppStore.Purchase with the product id "molpay_" + currency name + amount, e.g.
 * "molpay_gem100". It reports success with the amount, or 0 when unpaid, and skips reporting when
 * complete is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Billing;
using LitJson;
using UnityEngine;

public class MolPayStoreManager
{
    public void BuyMolPinPay(int amount, string currencyName, Action<MolPayResult> complete)
    {
        AppStore.Purchase("molpay_" + currencyName + amount, (bool isPaid) =>
        {
            if (complete != null)
            {
                complete(new MolPayResult { IsSuccess = isPaid, VirtualCurrencyAmount = isPaid ? amount : 0 });
            }
        });
    }
}
