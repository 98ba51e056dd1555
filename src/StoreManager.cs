/*
 * Wraps AppStore purchase and restore calls and turns their callbacks into result objects for the
 * caller. BuyItem shows a loading object under the given parent. When the purchase callback
 * arrives, it destroys that object, applies the product if paid, then reports the outcome. Restore
 * applies and reports each returned product key before it reports the overall result. Both paths
 * go through GiveProduct, which acts only on the remove-ads key by disabling and hiding the
 * banner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Billing;
using LitJson;
using UnityEngine;

public class StoreManager
{
    private const string REMOVE_ADS_PRODUCT = "InAppProductNonConsumableTest";

    private readonly MolPayStoreManager m_MolPayStore = new MolPayStoreManager();

    public string GetLocalizedPrice(string productKey)
    {
        return AppStore.GetLocalizedPrice(productKey);
    }

    public MolPayStoreManager GetMolPayStore()
    {
        return m_MolPayStore;
    }

    public void BuyItem(string productKey, Transform loadingParent, Action<PaymentResult> complete)
    {
        GameObject _loading = STM.I.PopupLoading(loadingParent);
        AppStore.Purchase(productKey, (bool isPaid) =>
        {
            // The loading object is destroyed whether or not the purchase was paid, so the caller
            // never has to clean it up.
            UnityEngine.Object.Destroy(_loading);
            if (isPaid)
            {
                GiveProduct(productKey);
            }
            if (complete != null)
            {
                complete(new PaymentResult { IsSuccess = isPaid });
            }
        });
    }

    public void Restore(Action<StoreRestoreResult> complete, Action<RestoreProductParam> productRestored)
    {
        AppStore.Restore((bool isSuccess, List<string> productKeys) =>
        {
            foreach (string _productKey in productKeys)
            {
                GiveProduct(_productKey);
                if (productRestored != null)
                {
                    productRestored(new RestoreProductParam { InAppProductKey = _productKey, IsSuccess = true });
                }
            }
            if (complete != null)
            {
                complete(new StoreRestoreResult { IsSuccess = isSuccess });
            }
        });
    }

    // what the store itself keeps: the remove-ads product turns the banner off
    private void GiveProduct(string productKey)
    {
        if (productKey == REMOVE_ADS_PRODUCT)
        {
            G.Ads.BannerAdEnabled = false;
            G.Ads.BannerAd.ForceHide();
        }
    }
}
