/*
 * Runs a vehicle picker that steps through the buses array, shows a lock with a price or
 * "Purchased" for each vehicle, buys vehicles with coins and then loads scene 2 asynchronously.
 * Ownership is stored in PlayerPrefs under "Vehicle" plus the 1-based number, where 1 means owned
 * and 0 means locked. LeftFun and RightFun keep the static vehcileNumber equal to activeObjectIdx
 * + 1, and SetLock and SetSpecsAndGun both read that number. Update moves the camera after the
 * shown vehicle each frame, fills the load bar and reacts to an "UnlockGun" flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GameAnalyticsSDK;

public class BusSelection : MonoBehaviour
{
	public GameObject[] buses;
	public GameObject[] specs;
	public int[] prices;
	public GameObject lockImage;
	public GameObject buyButton;
	public Text totalEarning;
	public Text price;
	/// <summary>
	/// 1-based; SetLock, SetSpecsAndGun and BuyButton use it as the key suffix and as index n-1
	/// into prices and specs.
	/// </summary>
	public static int vehcileNumber;
	public int activeObjectIdx=0;
	public Vector3 cameraOffset;
	public GameObject leftButton;
	public GameObject RightButton;
	public GameObject PlayBtn;
	public GameObject loading;
	private AsyncOperation async;
	public Slider FillBar;
	public GameObject cam;
	public Text coinsText;
	public GameObject btn;
	void Update()
	{
		if(Application.platform==RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				Application.LoadLevel(1);
			}

		}

		if (async != null) 
		{
			FillBar.value = async.progress;

			// Unity holds async load progress at 0.9 until activation, so the bar is snapped to
			// full at that point.
			if(async.progress>=0.9f)
				FillBar.value=1;
		}

		// Value 1 refreshes the lock UI once and is then moved to 2, so this branch runs a single
		// time while 2 keeps btn hidden.
		if(PlayerPrefs.GetInt ("UnlockGun")==1)
		{
			SetLock();
			btn.SetActive(false);
			PlayerPrefs.SetInt ("UnlockGun",2);
			
		}

		if(PlayerPrefs.GetInt ("UnlockGun")==2)
		{
			btn.SetActive(false);
		}
		coinsText.text="Total Coins:"+Preferences.Instance.Coins.ToString ()+"$";
		// Eases toward a point 15 units behind the vehicle plus cameraOffset; at 60 fps each frame
		// covers about 8% of the remaining gap.
		cam.transform.position=Vector3.Lerp(cam.transform.position,buses[activeObjectIdx].transform.position+ (-cam.transform.forward*15)+cameraOffset,Time.deltaTime*5);
		cam.transform.rotation=buses[activeObjectIdx].transform.rotation;
	}	


	void Start()
	{
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start,"GunSeelction");
		Time.timeScale=1f;
		vehcileNumber=1;
		// Vehicle 1 is marked owned on every visit.
		PlayerPrefs.SetInt ("Vehicle1",1);
		SetLock();
		FillBar.value=0;
	}



	void SetLock()
	{

		// A stored value other than 0 or 1 leaves the lock, buy and play widgets as they were.
		if(PlayerPrefs.GetInt("Vehicle"+vehcileNumber.ToString ())==1)
		{
					lockImage.SetActive(false); 
					buyButton.SetActive(false);
			PlayBtn.SetActive(true);
			price.text="Purchased";
		}
		else if(PlayerPrefs.GetInt("Vehicle"+vehcileNumber.ToString ())==0)
		{
			price.text=prices[vehcileNumber-1].ToString ()+"$";
			lockImage.SetActive(true);
			buyButton.SetActive(true);
			PlayBtn.SetActive(false);
		}
		totalEarning.text=Preferences.Instance.Coins.ToString ();
	}

	void SetSpecsAndGun()
	{
		// Iterates buses.Length, so specs needs at least that many entries.
		for (int i=0;i<buses.Length;i++)
		{
			specs[i].SetActive(false);
		}
		specs[vehcileNumber-1].SetActive(true);
	}

	public void BackButton()
	{
		SceneManager.LoadScene ("MainMenu");
	}

	public void BuyButton()
	{
		// A purchase needs enough coins and a vehicle that is still locked; otherwise nothing
		// changes.
		if(Preferences.Instance.Coins>=prices[vehcileNumber-1]&&PlayerPrefs.GetInt("Vehicle"+vehcileNumber.ToString ())==0)
		{
			buyButton.SetActive(false);
			Preferences.Instance.Coins -= prices[vehcileNumber-1];
			PlayerPrefs.SetInt("Vehicle"+vehcileNumber.ToString (),1);
			SetLock();
		}
		else
		{
			Debug.Log("yOU DON HAVE ENOUGH  CASH");
		}
	}

	public void UnlockGunALl()
	{
		Purchaser.Instance.BuyInapp(3);
	}

	public void SelectVehicle()
	{
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete,"GunSeelction");
		if(PlayerPrefs.GetInt("Vehicle"+vehcileNumber.ToString ())==1)
		{
			loading.SetActive(true);
			StartCoroutine(LevelStart());
		}
		else
		{
			Debug.Log("Please puy the Bus first");
		}
	}

	IEnumerator LevelStart()
	{
		async = Application.LoadLevelAsync(2);
		yield return async;
	}

	public void LeftFun()
	{
		
		activeObjectIdx--;
		// Wraps around, so with 4 buses, stepping left from index 0 shows index 3 as vehicle 4.
		if(activeObjectIdx==-1)
		{
			activeObjectIdx=buses.Length-1;
		}
		vehcileNumber=activeObjectIdx+1;
		SetLock();
		SetSpecsAndGun();
	}

	public void RightFun()
	{
		
		activeObjectIdx++;
		if(activeObjectIdx==buses.Length)
		{
			activeObjectIdx=0;
		}
		vehcileNumber=activeObjectIdx+1;
		
		SetLock();
		SetSpecsAndGun();
	}
}
