// Stands in for the app store's billing. The store is not rebuilt: a purchase is logged and
// answered unpaid, unless a test's own code has set PayForTests.
using System;
using UnityEngine;

namespace Stores
{
    public static class StoreService
    {
        public static bool PayForTests;

        public static void Purchase(string productId, Action<bool> onResult)
        {
            Debug.Log("Store purchase " + productId + (PayForTests ? ": paid (test)" : ": unpaid, no store here"));
            onResult(PayForTests);
        }
    }
}
