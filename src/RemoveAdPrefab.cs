/*
 * Holds a menu object that survives scene loads and offers ad-removal and rewarded-video prompts,
 * with buttons passing on to the purchase and ad singletons.
 */
using UnityEngine;

public class RemoveAdPrefab : MonoBehaviour
{
    static RemoveAdPrefab instance;
    public int mSceneCounter;
    public GameObject mRemoveAdsMenu;
    public GameObject mRewardedvideoMenu;
    RemoveAdPrefab() { }

    public static RemoveAdPrefab Instance
    {
        get
        {
            // The search runs only while no reference is cached, and repeats on later calls if
            // none exists.
            if(instance == null)
            {
                instance = GameObject.FindObjectOfType<RemoveAdPrefab>();
            }
            return instance;
        }
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void ShowRemoveAdsMenu()
    {
		// The remove-ads menu opens only while the saved unlock flag is false.
		if(!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
				mRemoveAdsMenu.SetActive(true);
    }

    public void ShowREwardedvideoMenu()
    {
        mRewardedvideoMenu.SetActive(true);
    }


    public void HideRemoveAdsMenu()
    {
        mRemoveAdsMenu.SetActive(false);
    }

    public void BtnYesRewardedVideo()
    {
        ConsoliAds.Instance.ShowInterstitial(5);
    }

    public void BtnYesRemoveAds()
    {
		Purchaser.Instance.BuyInapp(0);
    }


    /// <summary>
    /// This class only stores the counter.
    /// </summary>
    public int SceneCounter
    {
        get { return mSceneCounter; }
        set { mSceneCounter = value; }
    }
}
