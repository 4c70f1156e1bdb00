// Stand-in for the in-app billing service: a purchase is printed and answers unpaid, so RemoveAds
// stays 0.
using UnityEngine;

public class IAPManager
{
    public static IAPManager Instance = new IAPManager();

    public void BuyRemoveAds() => Engine.Print("purchase: RemoveAds unpaid");
}
