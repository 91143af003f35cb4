// Stand-in for the store and dialog plugin (CI.WSANative): a billing stand-in that answers unpaid.
using System;
using System.Collections.Generic;

namespace CI.WSANative.IAPStore
{
    public class WSAProduct { }

    public enum WSAPurchaseResultStatus { Succeeded, AlreadyPurchased, NotFulfilled, NotPurchased }

    public class WSAPurchaseResult
    {
        public WSAPurchaseResultStatus Status;
    }

    public static class WSANativeStore
    {
        static bool testMode;
        static List<WSAProduct> listing = new List<WSAProduct>();

        // What a purchase answers: never Succeeded unless a test's own call sets it.
        public static WSAPurchaseResultStatus PurchaseAnswer = WSAPurchaseResultStatus.NotPurchased;

        public static void EnableTestMode() { testMode = true; }

        // The simulator's listing holds its one sample product once test mode is on.
        public static void ReloadSimulator()
        {
            listing = new List<WSAProduct>();
            if (testMode) listing.Add(new WSAProduct());
        }

        public static void GetProductListings(Action<List<WSAProduct>> response) { response(new List<WSAProduct>(listing)); }

        public static void PurchaseProduct(string id, Action<WSAPurchaseResult> response)
        {
            response(new WSAPurchaseResult { Status = PurchaseAnswer });
        }
    }
}

namespace CI.WSANative.Dialogs
{
    public static class WSANativeDialog
    {
        public static void ShowDialog(string title, string message) { Console.WriteLine("[dialog] " + title + ": " + message); }
    }
}
