/*
 * Drives the main menu: Start finds its dialogs by name, hides them and shows the banner and
 * interstitial ads unless the remove-ads flag is set. The isMainMenuEnable flag is cleared while a
 * dialog is open, and the menu buttons act only while it is true. On every visit except the first,
 * the rate dialog opens at start and holds the menu. Buttons load scenes, open links, start
 * purchases and log analytics progression events.
 */
using UnityEngine;
using System;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class MainMenuScript : MonoBehaviour
{
	GameObject helpScreen, ExitDialog;
	bool isMainMenuEnable;
	GameObject RateUs,ModeSelect;

	private void Start()
	{
		Time.timeScale=1;
		// GameObject.Find returns only active objects, so these dialogs must be active in the
		// scene when Start runs; they are hidden after the lookup.
		helpScreen = GameObject.Find("HelpScreen");
		helpScreen.SetActive(false);
		ExitDialog = GameObject.Find("ExitDialog");
		RateUs = GameObject.Find("RateUs");
		ModeSelect = GameObject.Find("ModeSelect");
		isMainMenuEnable = true;
		ExitDialog.SetActive(false);
		RateUs.SetActive(false);
		// IsFirstTime is cleared right after this check, so the first visit skips the rate dialog
		// and later visits show it.
		if(!GameManager.Instance.IsFirstTime)
		{
			RateUs.SetActive(true);
			isMainMenuEnable=false;
		}
		GameManager.Instance.IsFirstTime=false;


		GameObject.Find("RestoreBtn").SetActive(false);
		
		ConsoliAds.Instance.HideBanner();

		// The flag is the one remove_ads sets; once it is true, neither the banner nor the
		// interstitial is requested.
		if(!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
		{
			ConsoliAds.Instance.ShowBanner(0);
			ConsoliAds.Instance.ShowInterstitial(0);
		}
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start,"MainMenu");
	}

	private void Update()
	{
		if(Application.platform==RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				ExitDialog.SetActive(true);
				isMainMenuEnable=false;
			}
		}
	}

	public void RaceBtnUp()
	{
		// The flag is cleared before loading scene 13, so a second tap during the load does
		// nothing.
		if(isMainMenuEnable)
		{
			isMainMenuEnable = false;
			GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete,"MainMenu");
			GameAnalytics.NewProgressionEvent (GAProgressionStatus.Undefined,"MainMenu","PlayBtnClick");
			Application.LoadLevel(13);
		}
	}


	public void SelectMode(int mode)
	{
		GameManager.Instance.selectedMode=mode;
	}

	public void HelpBtnUp()
	{
		if(isMainMenuEnable)
		{
			isMainMenuEnable = false;
			helpScreen.SetActive(true);
			
		}
		// The event is logged even when the gate blocks the help screen.
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Undefined,"MainMenu","Helpbtn");
	}

	public void StoreBtnUp()
	{
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Undefined,"MainMenu","StoreBtnClick");
		SceneManager.LoadScene ("Shop");
	}

	public void MoreFun()
	{
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Undefined,"MainMenu","MoreFun");
		if(isMainMenuEnable)
		{
			Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
		}
	}

	public void HideHelpScreen()
	{
		isMainMenuEnable = true;
		helpScreen.SetActive(false);
	}

	public void HideModeScreen()
	{
		isMainMenuEnable = true;
		// Slides the dialog to local position (-8,0,0) over half a second with a bounce ease; the
		// dialog stays active.
		animateDialog(ModeSelect,new Vector3(-8f,0f,0f));
	}

	public void YesButtonUp()
	{
		Application.Quit();
	}

	public void NoButtonUp()
	{
		ExitDialog.SetActive(false);
		isMainMenuEnable = true;
	}

	public void HideUpdateScreen()
	{
		animateDialog(GameObject.Find("NewUpdate"),new Vector3(-8f,0f,0f));
		isMainMenuEnable = true;
	}

	public void SendEmail()
	{
		isMainMenuEnable=true;
		RateUs.SetActive(false);

		string email = ConsoliAds.Instance.SupportEmail();
		string subject = MyEscapeURL("Feedback: Army Commando Sniper 3D | 1.0.6 | Google Play");

		
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:"+email+"?subject="+subject+"&body="+body);
	}

	string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	public void RateUsBtn()
	{
		// Pressed in the rate dialog, which itself blocks the menu while shown.
		if(isMainMenuEnable || RateUs.activeSelf)
		{
			isMainMenuEnable = true;
			RateUs.SetActive(false);
			PlayerPrefs.SetString("RatingDate",DateTime.Now.ToString());
			Application.OpenURL(ConsoliAds.Instance.RateUsURL());
		}
	}

	/// <summary>
	/// Closes the rate dialog and stores the same RatingDate as RateUsBtn without opening the store
	/// page.
	/// </summary>
	public void RateUsBtnDG()
	{
		isMainMenuEnable = true;
		RateUs.SetActive(false);
		PlayerPrefs.SetString("RatingDate",DateTime.Now.ToString());
	}
	
	public void RemoveAdsUp()
	{
		if(isMainMenuEnable)
		{
			Purchaser.Instance.BuyInapp(0);
		}
	}

	public void remove_ads() 
	{
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Undefined,"MainMenu","RemoveBtn");
		// Once set, later main menu loads skip the banner and the interstitial.
		if(!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
		{
			PlayerPrefsX.SetBool("cts_unlock_remove_ads",true); 
		}
	}

	void animateDialog(GameObject gameObj,Vector3 position)
	{
		// With islocal set, the position is read in the parent's space.
		iTween.MoveTo(gameObj,iTween.Hash("position",position,
		                                             "islocal",true,
		                                             "easeType",iTween.EaseType.easeOutBounce,
		                                             "time",.5f));
	}
	
	public void RestoreBtnUp()
	{
	}

	public void RateUsNo()
	{
		// Moves only the local x to -900 and leaves the dialog active, unlike RateUsBtn, which
		// deactivates it.
		iTween.MoveTo(RateUs,iTween.Hash("x",-900,
		                                             "islocal",true,
		                                             "easeType",iTween.EaseType.easeOutBounce,
		                                             "time",.5f));
		isMainMenuEnable = true;
	}

	void OnApplicationPause( bool pauseStatus )
	{
		Debug.Log("Game is exit from MainMenu  scene****************************");
	}
}
