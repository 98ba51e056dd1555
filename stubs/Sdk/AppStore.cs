// Stand-in for the app store's billing (namespace Billing): every purchase answers unpaid (cancelled) on a later
// frame, restore finds nothing. Only code under tests/ may set AnswerPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class AppStore
    {
        // for tests only: answer purchases as paid
        public static bool AnswerPaid;

        public static string GetLocalizedPrice(string productKey) { return "-"; }

        public static void Purchase(string productKey, Action<bool> answer)
        {
            Console.WriteLine("[store] purchase " + productKey);
            Host.Later(() =>
            {
                Console.WriteLine("[store] purchase " + productKey + (AnswerPaid ? ": paid" : ": cancelled"));
                answer(AnswerPaid);
            });
        }

        public static void Restore(Action<bool, List<string>> answer)
        {
            Host.Later(() =>
            {
                Console.WriteLine("[store] restore: nothing to restore");
                answer(true, new List<string>());
            });
        }
    }
}
