using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PurchaserTests
{
	readonly Purchaser purchaser = Purchaser.Instance;

	public PurchaserTests() => Engine.Reset();

	[Fact]
	public void UnpaidPurchaseGrantsNothing()
	{
		foreach (int index in new[] { 0, 2, 3, 4, 5, 6, 7 })
			purchaser.BuyInapp(index);
		Assert.False(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
		Assert.Equal(0, PlayerPrefs.GetInt("trackcounter"));
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle2") + PlayerPrefs.GetInt("UnlockGun"));
		Assert.Equal(0, Preferences.Instance.Coins);
	}

	[Fact]
	public void PaidPurchaseGrantsItsProduct()
	{
		Billing.paid = true;
		purchaser.BuyInapp(4);
		Assert.Equal(750, Preferences.Instance.Coins);
		purchaser.BuyInapp(5);
		Assert.Equal(2500, Preferences.Instance.Coins);
		purchaser.BuyInapp(6);
		Assert.Equal(7500, Preferences.Instance.Coins);
		purchaser.BuyInapp(7);
		Assert.True(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
		Assert.Equal(10, PlayerPrefs.GetInt("trackcounter"));
		Assert.All(Enumerable.Range(1, purchaser.weaponCount), i => Assert.Equal(1, PlayerPrefs.GetInt("Vehicle" + i)));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockGun"));
	}
}
