using UnityEngine;

/// <summary>
/// In-app purchases by index: 0 remove ads, 2 unlock all levels, 3 unlock all weapons, 4, 5 and 6
/// coin packs, 7 everything. A product is granted only once the store answers that it is paid.
/// </summary>
public class Purchaser
{
	public static readonly Purchaser Instance = new Purchaser();
	/// <summary>
	/// The weapons of the weapon selection scene.
	/// </summary>
	public int weaponCount = 4;
	const int trackCount = 10;

	public void BuyInapp(int index)
	{
		if(!Billing.Buy(index))
		{
			Debug.Log("Purchase " + index + " not paid");
			return;
		}
		switch(index)
		{
			case 0: RemoveAds(); break;
			case 2: UnlockLevels(); break;
			case 3: UnlockWeapons(); break;
			case 4: Preferences.Instance.Coins += 750; break;
			case 5: Preferences.Instance.Coins += 1750; break;
			case 6: Preferences.Instance.Coins += 5000; break;
			case 7:
				RemoveAds();
				UnlockLevels();
				UnlockWeapons();
				break;
		}
	}

	void RemoveAds()
	{
		PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
	}

	void UnlockLevels()
	{
		PlayerPrefs.SetInt("trackcounter", trackCount);
	}

	// BusSelection.Update refreshes its locks when "UnlockGun" is 1.
	void UnlockWeapons()
	{
		for(int i = 1; i <= weaponCount; i++)
			PlayerPrefs.SetInt("Vehicle" + i, 1);
		PlayerPrefs.SetInt("UnlockGun", 1);
	}
}
