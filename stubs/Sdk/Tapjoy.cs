// Stand-in for the Tapjoy SDK (namespace Tapjoy): placements (the offer wall) and the virtual currency.
// A placement request is answered on a later frame; showing it raises its dismissal on a later frame, and the
// offer wall gives OfferWallEarns while shown. Tests may raise TJCurrency.Balance; spending answers on a later frame.
using System;
using UnityEngine;

namespace Tapjoy
{
    public class TJPlacement
    {
        public string Name { get; private set; }
        private bool m_IsContentReady;

        public static TJPlacement CreatePlacement(string name) { return new TJPlacement { Name = name }; }

        public bool IsContentReady() { return m_IsContentReady; }

        public void RequestContent(Action<bool> answer)
        {
            Host.Later(() =>
            {
                m_IsContentReady = true;
                answer(m_IsContentReady);
            });
        }

        public void ShowContent(Action dismissed)
        {
            m_IsContentReady = false;
            Console.WriteLine("[Tapjoy] placement " + Name + " shown");
            Host.Later(() =>
            {
                TJCurrency.Balance += TJCurrency.OfferWallEarns;
                Console.WriteLine("[Tapjoy] placement " + Name + " dismissed, balance " + TJCurrency.Balance);
                dismissed();
            });
        }
    }

    public static class TJCurrency
    {
        public static int Balance;
        public const int OfferWallEarns = 10;

        public static void GetCurrencyBalance(Action<int> answer) { Host.Later(() => answer(Balance)); }

        public static void SpendCurrency(int amount, Action<bool> answer)
        {
            Host.Later(() =>
            {
                bool _isSpent = amount > 0 && amount <= Balance;
                if (_isSpent) Balance -= amount;
                answer(_isSpent);
            });
        }
    }
}
