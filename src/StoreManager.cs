/*
 * Handles the store screen. Opening it logs a Store start event. Each purchase button logs a named
 * analytics event and then asks Purchaser for a fixed product index. Leaving logs Store complete
 * and loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class StoreManager : MonoBehaviour {
	// Use this for initialization
    void Start()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,"Store");

    }
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Store buttons 0 to 3 map to purchase indices 7, 4, 5 and 6; any other buttonIndex buys
    /// and logs nothing.
    /// </summary>
    public void UnlockBtn(int buttonIndex)
    {

        // The case label is the button's index, not the product index; for example, button 0 buys
        // product 7.
        switch (buttonIndex)
        {
            case 0:
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined,"Store","UnlockEveryThingClick");
                Purchaser.Instance.BuyInapp(7);

                break;
            case 1:
                 GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined,"Store","750coins");
                    Purchaser.Instance.BuyInapp(4);
                break;
            case 2:
                 GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined,"Store","1750coins");
                Purchaser.Instance.BuyInapp(5);
                break;
            case 3:
                 GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined,"Store","5000coins");
                Purchaser.Instance.BuyInapp(6);
                break;

        }
    }
	public void Backbtn()
	{
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete,"Store");
		// Uses SceneManager instead of Application.LoadLevel, but targets the same build index 1
		// that SelectionScript's Back button loads.
		SceneManager.LoadScene(1);
	}
}
