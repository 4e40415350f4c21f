// Stand-in for the app store's in-app billing service (not available here): it answers unpaid, with nothing owned, no prices and every purchase refused, unless a test's own call sets Paid, Owned or Prices.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class BillingService
    {
        public static bool Paid { get; set; }
        public static readonly HashSet<string> Owned = new HashSet<string>();
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();

        public static bool IsOwned(string productId) { return Owned.Contains(productId); }

        public static string GetPrice(string productId) { return Prices.TryGetValue(productId, out var price) ? price : ""; }

        /// <summary>Answers at once: paid buys the product (it is owned from then on), unpaid refuses it.</summary>
        public static void Purchase(string productId, Action<bool, string> answer)
        {
            if (Paid) Owned.Add(productId);
            answer(Paid, productId);
        }
    }
}
