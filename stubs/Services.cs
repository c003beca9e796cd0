// Stand-ins for the ad, billing and push-news services, which are not rebuilt. Adverts stay on, billing
// answers unpaid and raises nothing, and the news page is the game's own local one.
using System;

public class AdmobManager
{
    public static readonly AdmobManager Instance = new AdmobManager();
    public bool isAdvertsDisabled;
}

public static class ManagerGoogle
{
    public delegate void AdsCallback();
#pragma warning disable 67
    public static event AdsCallback OnAdsDisabled;
#pragma warning restore 67
}

public class BillingManager
{
    public static readonly BillingManager Instance = new BillingManager();
    public void Purchase(string productId) { Console.WriteLine("purchase " + productId + " refused: not paid"); }
}

public class ObtavelPushService
{
    public static readonly ObtavelPushService Instance = new ObtavelPushService();
    public bool PSShowNews(bool show) { return show; }
    public void PSRunAction() { Console.WriteLine("news action"); }
}
