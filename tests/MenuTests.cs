/*
 * Plays the example host one typed line at a time and checks the loaded scene, which objects are
 * shown, PlayerPrefs and the captured console output. Every test gets a fresh run from its
 * constructor, which sends Console to its own writer and then calls Host.Start. The engine, prefs
 * and billing flag are static and shared, so parallel test runs are turned off. The helpers look
 * objects up only among those active in the hierarchy, so "shown" means active under active
 * parents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the example host, played through its line handling.
public class MenuTests
{
	/// <summary>
	/// Holds all console output from Start on, including the ad, billing and OpenURL lines; tests
	/// clear its builder to check only what follows.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public MenuTests()
	{
		Console.SetOut(output);
		Host.Start();
	}

	static void Do(params string[] lines) => Array.ForEach(lines, Host.Line);
	/// <summary>
	/// Play, pick the free first weapon, then three frames so the async load can reach
	/// LevelSelection.
	/// </summary>
	static void ToLevels() => Do("RaceBtnUp", "SelectVehicle", "wait 3");
	static bool Shown(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// Throws when the object is not shown, since Find then returns null.
	/// </summary>
	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static List<Button> Tracks => UnityEngine.Object.FindObjectOfType<SelectionScript>().selectionButtons;
	static int Coins => Preferences.Instance.Coins;

	[Fact]
	public void MenuOpensWithDialogsHiddenAndAdsAsked()
	{
		Assert.False(Shown("HelpScreen") || Shown("ExitDialog") || Shown("RateUs") || Shown("RestoreBtn"));
		Assert.Contains("Ads: banner 0", output.ToString());
		Assert.Contains("Ads: interstitial 0", output.ToString());
	}

	[Fact]
	public void BackFromStoreShowsTheRateDialogThatBlocksPlay()
	{
		Do("StoreBtnUp", "Backbtn", "RaceBtnUp");
		Assert.Equal("MainMenu", Engine.Scene);
		Assert.True(Shown("RateUs"));
	}

	[Fact]
	public void PlayOpensWeaponSelectionWhileNoDialogBlocks()
	{
		Do("HelpBtnUp", "RaceBtnUp");
		Assert.Equal("MainMenu", Engine.Scene);
		Do("HideHelpScreen", "RaceBtnUp");
		Assert.Equal("WeaponSelection", Engine.Scene);
	}

	[Fact]
	public void MenuScreensOpenAndSlideAway()
	{
		Do("HelpBtnUp");
		Assert.True(Shown("HelpScreen"));
		Do("HideHelpScreen", "SelectMode 2", "HideModeScreen", "HideUpdateScreen");
		Assert.False(Shown("HelpScreen"));
		Assert.Equal(2, GameManager.Instance.selectedMode);
		// Checked right after the clicks because iTween.MoveTo puts the object at its goal at
		// once.
		Assert.Equal(-8, GameObject.Find("ModeSelect").transform.localPosition.x);
		Assert.Equal(-8, GameObject.Find("NewUpdate").transform.localPosition.x);
	}

	[Fact]
	public void MoreGamesWhileTheMenuIsFreeAndStore()
	{
		Do("HelpBtnUp", "MoreFun");
		Assert.DoesNotContain("OpenURL", output.ToString());
		Do("HideHelpScreen", "MoreFun", "StoreBtnUp");
		Assert.Contains("OpenURL https://example.com/more-games", output.ToString());
		Assert.Equal("Shop", Engine.Scene);
	}

	[Fact]
	public void EscapeOpensTheExitDialog()
	{
		Do("escape");
		Assert.True(Shown("ExitDialog"));
		Do("NoButtonUp");
		Assert.False(Shown("ExitDialog"));
		Do("YesButtonUp");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void RateAndFeedback()
	{
		Do("RateUsBtn", "SendEmail");
		Assert.Contains("OpenURL https://example.com/rate", output.ToString());
		Assert.NotEqual("", PlayerPrefs.GetString("RatingDate"));
		// Single throws unless exactly one mailto line was printed.
		string mail = output.ToString().Split('\n').Single(l => l.StartsWith("OpenURL mailto:"));
		Assert.StartsWith("OpenURL mailto:support@example.com?subject=", mail);
		Assert.Contains("%20", mail);
		Assert.DoesNotContain("+", mail);
		output.GetStringBuilder().Clear();
		Do("StoreBtnUp", "Backbtn", "RateUsBtn");
		Assert.Contains("OpenURL https://example.com/rate", output.ToString());
		Assert.False(Shown("RateUs"));
		Do("StoreBtnUp", "Backbtn", "RateUsNo");
		Assert.Equal(-900, GameObject.Find("RateUs").transform.localPosition.x);
		PlayerPrefs.SetString("RatingDate", "");
		Do("RateUsBtnDG");
		Assert.False(Shown("RateUs"));
		Assert.NotEqual("", PlayerPrefs.GetString("RatingDate"));
	}

	[Fact]
	public void RemoveAds()
	{
		Do("ShowRemoveAdsMenu");
		Assert.True(Shown("RemoveAdsMenu"));
		Do("HideRemoveAdsMenu", "remove_ads", "ShowRemoveAdsMenu");
		Assert.False(Shown("RemoveAdsMenu"));
		// Billing is still unpaid from Engine.Reset here, so this flag comes from remove_ads
		// without a purchase.
		Assert.True(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
		Billing.paid = true;
		foreach (string button in new[] { "RemoveAdsUp", "BtnYesRemoveAds" })
		{
			// Cleared before each button so that each one's purchase is checked on its own.
			PlayerPrefsX.SetBool("cts_unlock_remove_ads", false);
			Do(button);
			Assert.True(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
		}
	}

	[Fact]
	public void NoAdsOnceRemoved()
	{
		Do("remove_ads");
		output.GetStringBuilder().Clear();
		Do("StoreBtnUp", "Backbtn", "RateUsBtnDG");
		ToLevels();
		Assert.Equal("LevelSelection", Engine.Scene);
		Assert.DoesNotContain("Ads: banner", output.ToString());
		Assert.DoesNotContain("Ads: interstitial", output.ToString());
	}

	[Fact]
	public void RewardedVideoOffer()
	{
		Do("ShowREwardedvideoMenu", "BtnYesRewardedVideo");
		Assert.True(Shown("RewardedVideoMenu"));
		Assert.Contains("Ads: interstitial 5", output.ToString());
	}

	[Fact]
	public void SceneCounterStaysAcrossLoads()
	{
		// Taken before any load, so Assert.Same shows that the same object survived two scene
		// changes.
		var prefab = RemoveAdPrefab.Instance;
		ToLevels();
		Do("BackButton");
		Assert.Equal("MainMenu", Engine.Scene);
		Assert.Same(prefab, RemoveAdPrefab.Instance);
		Assert.Equal(1, prefab.SceneCounter);
	}

	[Fact]
	public void BrowseWeapons()
	{
		Do("RaceBtnUp", "RightFun");
		Assert.Equal("1000$", Text("Price"));
		Assert.True(Shown("Lock") && Shown("BuyButton") && Shown("Specs2"));
		Assert.False(Shown("PlayBtn") || Shown("Specs1"));
		Assert.Equal("Total Coins:0$", Text("Coins"));
		// Weapon2 sits at x 10, so the camera is expected past its start but not beyond that
		// weapon.
		Assert.InRange(GameObject.Find("Camera").transform.position.x, 0.1f, 10);
	}

	[Fact]
	public void WeaponsWrapAroundAtBothEnds()
	{
		Do("RaceBtnUp", "LeftFun");
		// From the first weapon, LeftFun wraps to the last, weaponCount (4); RightFun then wraps
		// back to 1.
		Assert.Equal(Purchaser.Instance.weaponCount, BusSelection.vehcileNumber);
		Do("RightFun");
		Assert.Equal(1, BusSelection.vehcileNumber);
		Assert.Equal("Purchased", Text("Price"));
	}

	[Fact]
	public void BuyWeaponWithCoins()
	{
		Preferences.Instance.Coins = 1500;
		Do("RaceBtnUp", "RightFun", "BuyButton");
		Assert.Equal(500, Coins);
		Assert.Equal("Purchased", Text("Price"));
		Assert.True(Shown("PlayBtn"));
	}

	[Fact]
	public void BuyingIsRefusedForAnOwnedWeaponOrTooFewCoins()
	{
		Preferences.Instance.Coins = 1500;
		// Weapon1 is already owned and Weapon4 costs 3000, more than the 1500 held, so neither buy
		// may go through.
		Do("RaceBtnUp", "BuyButton", "LeftFun", "BuyButton");
		Assert.Equal(1500, Coins);
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle4"));
	}

	[Fact]
	public void UnlockAllWeapons()
	{
		Billing.paid = true;
		Do("RaceBtnUp", "UnlockGunALl", "LeftFun");
		Assert.False(Shown("UnlockAllBtn"));
		Assert.Equal("Purchased", Text("Price"));
	}

	[Fact]
	public void PlayWithAnOwnedWeaponOnly()
	{
		// Weapon2 is not owned, so SelectVehicle and five frames must not bring up the loading
		// screen.
		Do("RaceBtnUp", "RightFun", "SelectVehicle", "wait 5", "LeftFun");
		Assert.False(Shown("Loading"));
		Do("SelectVehicle", "wait 2");
		Assert.True(Shown("Loading"));
		// The engine's async load rises 0.3 a frame up to 0.9 and holds there for a frame before
		// it activates, so the bar is expected partway and one more frame reaches LevelSelection.
		Assert.InRange(UnityEngine.Object.FindObjectOfType<BusSelection>().FillBar.value, 0.1f, 0.9f);
		Do("wait 1");
		Assert.Equal("LevelSelection", Engine.Scene);
	}

	[Fact]
	public void BackFromWeaponSelection()
	{
		Do("RaceBtnUp", "BackButton");
		Assert.Equal("MainMenu", Engine.Scene);
		Do("RateUsBtnDG", "RaceBtnUp", "escape");
		Assert.Equal("MainMenu", Engine.Scene);
	}

	[Fact]
	public void TrackLocksFollowTheCounterWhileOpen()
	{
		ToLevels();
		Assert.Contains("Ads: interstitial 1", output.ToString());
		PlayerPrefs.SetInt("trackcounter", 3);
		// One frame lets an Update pick up the new counter while the scene stays open.
		Do("wait 1");
		Assert.Equal(new[] { true, true, true, false }, Tracks.Take(4).Select(b => b.enabled));
		// Skip(2).Take(2) are Track3 and Track4: one unlocked with its Lock hidden, the other
		// locked with its Lock shown.
		Assert.Equal(new[] { false, true }, Tracks.Skip(2).Take(2).Select(b => b.transform.Find("Lock").gameObject.activeSelf));
	}

	[Fact]
	public void UnlockAllLevels()
	{
		ToLevels();
		Billing.paid = true;
		Do("UnlockAll");
		Assert.All(Tracks, b => Assert.True(b.enabled));
	}

	[Fact]
	public void TrackButtonLoadsItsTrack()
	{
		ToLevels();
		Do("TrackBtnUp 4");
		Assert.Equal("Track4", Engine.Scene);
		Assert.Equal(4, GameManager.Instance.currentLevel);
	}

	[Fact]
	public void NewSceneLoadsTheFirstTrackAfterFiveSeconds()
	{
		ToLevels();
		// Time.deltaTime is 1/60, so a five second wait spans 300 frames: still waiting after 290,
		// done within 310.
		Do("NewScene 7", "wait 290");
		Assert.Equal("LevelSelection", Engine.Scene);
		Do("wait 20");
		Assert.Equal("Track1", Engine.Scene);
		Assert.Equal(7, GameManager.Instance.currentLevel);
	}

	[Fact]
	public void EscapeFromLevelSelectionCounts()
	{
		ToLevels();
		Do("escape");
		Assert.Equal("MainMenu", Engine.Scene);
		Assert.Equal(1, RemoveAdPrefab.Instance.SceneCounter);
	}

	[Fact]
	public void StoreButtonsBuyTheirProducts()
	{
		Billing.paid = true;
		Do("StoreBtnUp", "UnlockBtn 1");
		Assert.Equal(750, Coins);
		Do("UnlockBtn 2");
		Assert.Equal(2500, Coins);
		// Index 3 adds 5000 to make 7500; 4 and -1 must add nothing.
		Do("UnlockBtn 3", "UnlockBtn 4", "UnlockBtn -1");
		Assert.Equal(7500, Coins);
		// Three "Billing" lines mean only UnlockBtn 1 to 3 reached the store.
		Assert.Equal(3, output.ToString().Split("Billing").Length - 1);
		// Expected to grant what Purchaser's index 7 grants: no ads, all ten tracks and every
		// weapon.
		Do("UnlockBtn 0");
		Assert.True(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
		Assert.Equal(10, PlayerPrefs.GetInt("trackcounter"));
		Assert.All(Enumerable.Range(1, Purchaser.Instance.weaponCount), i => Assert.Equal(1, PlayerPrefs.GetInt("Vehicle" + i)));
	}

	[Fact]
	public void UnpaidPurchaseGrantsNothing()
	{
		// Calls Purchaser directly; billing is unpaid after Reset, so every index must be refused.
		foreach (int index in new[] { 0, 2, 3, 4, 5, 6, 7 })
			Purchaser.Instance.BuyInapp(index);
		Assert.False(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
		Assert.Equal(0, PlayerPrefs.GetInt("trackcounter") + PlayerPrefs.GetInt("Vehicle2") + PlayerPrefs.GetInt("UnlockGun") + Coins);
	}
}
