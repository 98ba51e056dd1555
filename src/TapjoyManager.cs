/*
 * Shows a Tapjoy offer wall as a coroutine, then turns the currency earned there into a game
 * event. ProcessShowPlacement waits frame by frame, first for content and then for dismissal. Only
 * after dismissal does it call SpendCurrency, which reads the balance and does nothing if it is
 * zero or less. Otherwise it spends the whole balance and raises OnSpendTapjoyCurrency with that
 * amount once the spend is confirmed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Tapjoy;
using UnityEngine;

public class TapjoyManager
{
    private TJPlacement m_OfferWall;

    public IEnumerator ProcessShowPlacement(string placementName)
    {
        // The placement is created on the first call only; later calls reuse it whatever
        // placementName they pass.
        if (m_OfferWall == null)
        {
            m_OfferWall = TJPlacement.CreatePlacement(placementName);
        }
        if (!m_OfferWall.IsContentReady())
        {
            // Null means no answer yet; false ends the coroutine without showing anything.
            bool? _isReady = null;
            m_OfferWall.RequestContent(p => _isReady = p);
            while (_isReady == null)
            {
                yield return null;
            }
            if (!_isReady.Value)
            {
                yield break;
            }
        }
        bool _isDismissed = false;
        m_OfferWall.ShowContent(() => _isDismissed = true);
        while (!_isDismissed)
        {
            yield return null;
        }
        SpendCurrency();
    }

    // the currency earned in the offer wall is spent at once and given as stars by whoever listens
    private void SpendCurrency()
    {
        TJCurrency.GetCurrencyBalance((int balance) =>
        {
            if (balance <= 0)
            {
                return;
            }
            TJCurrency.SpendCurrency(balance, (bool isSpent) =>
            {
                if (isSpent)
                {
                    G.EventSystem.Trigger(new OnSpendTapjoyCurrency { Balance = balance });
                }
            });
        });
    }
}
