// Stand-in for the ConsoliAds ad SDK: it shows no ads and prints each banner and interstitial call.
// The URLs and the support address are the SDK's settings, which the host sets.
using System;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();
	public string moreFunURL = "", rateUsURL = "", supportEmail = "";

	public void ShowBanner(int place) => Console.WriteLine("Ads: banner " + place);
	public void HideBanner() => Console.WriteLine("Ads: hide banner");
	public void ShowInterstitial(int place) => Console.WriteLine("Ads: interstitial " + place);
	public string MoreFunURL() => moreFunURL;
	public string RateUsURL() => rateUsURL;
	public string SupportEmail() => supportEmail;
}
