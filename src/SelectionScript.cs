/*
 * Drives the level selection screen. Buttons unlock according to the saved trackcounter value.
 * Picking one stores the level in GameManager and loads that level's scene, and Back or Android
 * Escape returns to scene 1. Start logs the screen's start and may show an interstitial. Update
 * repeats the unlock pass every frame, so a change to the counter while the screen is open takes
 * effect on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class SelectionScript : MonoBehaviour {

    public Sprite lockSprite;
    public List<Button> selectionButtons = new List<Button>();
    void Start()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "LevelSelection");

        // Buttons whose index is below the counter become usable: with trackcounter 3, buttons 0
        // to 2 are enabled and lose their lock, and button 3 onward is disabled. Each button needs
        // a child named Lock, because Find returns null otherwise and the following call would
        // throw.
        for (int i = 0; i < selectionButtons.Count; i++)
        {
            if (i < PlayerPrefs.GetInt("trackcounter", 0))
            {
                selectionButtons[i].enabled = true;
                selectionButtons[i].gameObject.transform.Find("Lock").gameObject.SetActive(false);
            }
            else
            {
                selectionButtons[i].enabled = false;
            }
        }


        // The interstitial is skipped once the cts_unlock_remove_ads flag is set.
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }
    }

 

    public void UnlockAll()
    {
        Purchaser.Instance.BuyInapp(2);
    }


    void Update()
    {

        for (int i = 0; i < selectionButtons.Count; i++)
        {
            if (i < PlayerPrefs.GetInt("trackcounter", 0))
            {
                selectionButtons[i].enabled = true;
                selectionButtons[i].gameObject.transform.Find("Lock").gameObject.SetActive(false);
            }
            else
            {
                selectionButtons[i].enabled = false;
            }
        }


        if (Application.platform == RuntimePlatform.Android)//For Android platform only.
        {
            if (Input.GetKey(KeyCode.Escape))
            {
              

                RemoveAdPrefab.Instance.SceneCounter++;
                Application.LoadLevel(1);

            }
        }
    }
    public void TrackBtnUp(int trackNum)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete,"LevelSelection");
          GameAnalytics.NewProgressionEvent(GAProgressionStatus.Undefined,"GamePlay","Level"+trackNum);

          
          
          Debug.Log("Track Number " + trackNum);
        GameManager.Instance.currentLevel = trackNum;
        // A level's scene sits 2 build indices above its track number, so track 2 loads scene 4.
        Application.LoadLevel(GameManager.Instance.currentLevel+2);
      
    }
    public void BackButton()
    {
       

            
        RemoveAdPrefab.Instance.SceneCounter++;
        Application.LoadLevel(1);

        
    }

 
    public IEnumerator NewScene(int trackNum)
    {
        yield return new WaitForSeconds(5);
        Debug.Log("Enter");
        GameManager.Instance.currentLevel = trackNum;
        RemoveAdPrefab.Instance.SceneCounter++;
        Application.LoadLevel(3);
    }
}
