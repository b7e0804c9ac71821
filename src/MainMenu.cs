/*
 * Sets up the main menu. It resets time, clears leftover ad banners and shows a splash ad unless
 * ads were bought off, and restores the saved sound state. Its buttons load the level-selection
 * scene, open store or policy pages, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Heyzap;
using StartApp;


public class MainMenu : MonoBehaviour
{
    public GameObject VolumeOn,Volumeoff;
    public GameObject removeadsbtn;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            admob.Admob.Instance().removeNativeBanner("NLMain");
            admob.Admob.Instance().removeNativeBanner("NLMain1");
            admob.Admob.Instance().removeBanner("defaultBanner");
            StartAppWrapper.showSplash();
        }
        // A value of 2 means muted and 1 means sound on. A missing key reads as 0, so neither
        // branch runs and the volume and icons stay as the scene set them.
        if (PlayerPrefs.GetInt("SoundOn") == 2)
        {

            Volumeoff.SetActive(false);
            VolumeOn.SetActive(true);
            AudioListener.volume = 0f;
        }
        else if (PlayerPrefs.GetInt("SoundOn") == 1)
        {

            Volumeoff.SetActive(true);
            VolumeOn.SetActive(false);
            AudioListener.volume = 1f;
        }

        // The purchase flag both skips the ad calls above and hides the button that offers the
        // purchase.
        if (PlayerPrefs.GetInt("ADSUNLOCK") == 1)
        {
            removeadsbtn.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play()
    {
        SceneManager.LoadScene("LevelSelection");
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tractor.farming.simulator");
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("https://studio.example/privacy-policy/");
    }
    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// The icons swap so the visible button offers the opposite action; Start shows the same pair
    /// for the saved state.
    /// </summary>
    public void SoundOn()
    {
        PlayerPrefs.SetInt("SoundOn", 1);
        AudioListener.volume = 1f;
        VolumeOn.SetActive(false);
        Volumeoff.SetActive(true);
    }
    public void SoundOff()
    {
        PlayerPrefs.SetInt("SoundOn", 2);
        AudioListener.volume = 0f;
        VolumeOn.SetActive(true);
        Volumeoff.SetActive(false);
    }
}
