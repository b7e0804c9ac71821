/*
 * Drives the level-selection scene. It hides the lock overlay of every level up to the saved
 * unlock and clears ad banners left by gameplay. Level 1 goes straight to a loading screen, while
 * other levels open the color panel first. The chosen level travels only as the saved LevelNumber,
 * and the scene loaded 5 seconds later is always "Level1". The tractor choice is saved as
 * Tractors, and the second tractor stays locked until level 7 is unlocked or it has been bought.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Heyzap;
using StartApp;

public class LevelSelection : MonoBehaviour
{
    public GameObject LoadingPanel;
    public GameObject LevelComplete;
    public GameObject UnlockLevelsBtn;
    public GameObject[] LevelLocks;
    float WheatSprayed;
    public Slider Red;
    public Slider blue;
    public Slider Green;
    public GameObject ColorSelction;
    public GameObject TractorSelection;
    public GameObject ColorSelction2;
    public GameObject LevelSelectionPanel;
    public GameObject confirmationPanel;
    public GameObject Tractor1;
    public GameObject Tractor2;
    public GameObject SelectButton;
    public GameObject UnlockButton;
    public Text Coins;

    private void Start()
    {
        // From 12 up every level is open, so the unlock button is hidden.
        if (PlayerPrefs.GetInt("LevelUnlocked") >= 12)
        {
            UnlockLevelsBtn.SetActive(false);
        }
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            admob.Admob.Instance().removeNativeBanner("NLMain1");
            admob.Admob.Instance().removeNativeBanner("NLMain");
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            admob.Admob.Instance().removeBanner("defaultBanner");
        }
        // Restores normal time so WaitForSeconds in Delay counts down; at a scale of 0 it would
        // stall.
        Time.timeScale = 1;
        // Every visit starts with the first tractor selected, matching the 1 and 2 that
        // PreviousTractor and NextTractor write.
        PlayerPrefs.SetInt("Tractors", 1);
        // The bound is inclusive: with LevelUnlocked 3 it hides LevelLocks[0] through [3], so the
        // array needs at least LevelUnlocked + 1 entries or the loop throws.
        for (int i = 0; i <= PlayerPrefs.GetInt("LevelUnlocked"); i++)
        {
            LevelLocks[i].SetActive(false);
        }
        Coins.text="Coins: " + PlayerPrefs.GetInt("Coins");
    }
    private void Update()
    {
    }
    public void back()
    {
        SceneManager.LoadScene("Main");
    }


    public void OpenLevel(int i)
    {
        // Saved before branching, so the gameplay scripts can read this number after the scene
        // loads.
        PlayerPrefs.SetInt("LevelNumber", i);
        if (i == 1)
        {

            LoadingPanel.SetActive(true);
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                if (admob.Admob.Instance().isInterstitialReady())
                {
                    admob.Admob.Instance().showInterstitial();
                }
                else
                {
                    StartAppWrapper.showSplash();
                }
                // Swaps the native banners: the one tagged "NLMain1" is shown and the one tagged
                // "NLMain" is removed.
                admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(520, 280), admob.AdPosition.TOP_CENTER, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain1");
                admob.Admob.Instance().removeNativeBanner("NLMain");
            }
            StartCoroutine(Delay());
        }
        else
        {
            LevelSelectionPanel.SetActive(false);
            ColorSelction.SetActive(true);
        }
    }

    IEnumerator Delay()
    {
        // The 5-second wait keeps the loading panel up. It counts scaled time, which is why Start
        // resets timeScale.
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("Level1");
    }
    public void ChangeColorNo()
    {
        blue.value = 0;
        Red.value = 0;
        Green.value = 0;
        confirmationPanel.SetActive(false);
    }
    public void ChangeColorYes()
    {
        // When the video is ready, the panel and sliders are left as they are; only the not-ready
        // path closes the panel and zeroes the color.
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
        else
        {
            confirmationPanel.SetActive(false);
            blue.value = 0;
            Red.value = 0;
            Green.value = 0;
            
        }
       
    }
    public void Apply()
    {
        confirmationPanel.SetActive(true);
    }
    public void NextToLS()
    {
        blue.value = 0;
        Red.value = 0;
        Green.value = 0;
        LevelSelectionPanel.SetActive(true);
        ColorSelction.SetActive(false);
        LoadingPanel.SetActive(true);
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
            }
            else
            {
                // Same banner swap as in OpenLevel; the banner call shares this line with the
                // closing brace of the else.
                StartAppWrapper.showSplash();
            }   admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(520, 280), admob.AdPosition.TOP_CENTER, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain1");
            admob.Admob.Instance().removeNativeBanner("NLMain");
        }
        StartCoroutine(Delay());
    
    }

    public void NextTractor()
    {
        PlayerPrefs.SetInt("Tractors", 2);
        Tractor1.SetActive(false);
        Tractor2.SetActive(true);
        // Locked when fewer than 7 levels are unlocked and the tractor hasn't been bought. For
        // example, LevelUnlocked 5 with no purchase shows Unlock instead of Select, while
        // LevelUnlocked 7 leaves Select as it was.
        if (PlayerPrefs.GetInt("LevelUnlocked")<7 && PlayerPrefs.GetInt("TractorBought")!=1)
        {
            SelectButton.SetActive(false);
            UnlockButton.SetActive(true);
        }
    }
    public void PreviousTractor()
    {
        PlayerPrefs.SetInt("Tractors", 1);
        Tractor1.SetActive(true);
        Tractor2.SetActive(false);
        // Tractor 1 is never locked, so Select is always restored.
        SelectButton.SetActive(true);
        UnlockButton.SetActive(false);
    }
    public void Select()
    {
        TractorSelection.SetActive(false);
        ColorSelction2.SetActive(true);
    }
}
