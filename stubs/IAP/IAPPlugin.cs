// Stand-in for the in-app billing plugin: every purchase answers unpaid and grants nothing.
using System;

public static class IAPPlugin
{
    public static void BuyProduct(string productId) => Console.WriteLine("billing: " + productId + " not paid");
}
