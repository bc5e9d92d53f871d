using UnityEngine;

/// <summary>
/// The player's saved values, kept in PlayerPrefs so they outlive scene loads.
/// </summary>
public class Preferences
{
	public static readonly Preferences Instance = new Preferences();

	public int Coins
	{
		get { return PlayerPrefs.GetInt("Coins"); }
		set { PlayerPrefs.SetInt("Coins", value); }
	}
}
