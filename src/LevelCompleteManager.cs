/*
 * Watches a shared static counter every frame and, on the first frame it reaches 48, ends the
 * level. For level numbers 2, 5, 7, 9, 11 and 13 it shows the completion panel, tries one
 * interstitial from a fixed chain of ad networks plus a native banner unless ads were bought off,
 * and records that level as unlocked if it is the furthest one played. Progress is public static,
 * so any script can raise it without holding a reference to this component. Start zeroes it
 * because statics survive scene loads. After that single pass the component disables itself, so
 * Update never runs again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Heyzap;
using StartApp;


/// <summary>
/// Shows the level-complete panel once the static counter Progress reaches 48 for the current
/// level, plays one ad when ads were not bought off, and raises the saved unlock level.
/// </summary>
public class LevelCompleteManager : MonoBehaviour
{
    public GameObject LevelCompletePanel;
    /// <summary>
    /// Saved level being played, cached once in Start. Update re-reads the key from PlayerPrefs to
    /// choose its branch but uses this cached copy for the unlock rule.
    /// </summary>
    int LevelNumber;
    /// <summary>
    /// Highest unlocked level as saved when the scene started; the unlock write compares against
    /// this snapshot, not the live key.
    /// </summary>
    int LevelToBe;
    // Start is called before the first frame update
    void Start()
    {
        // Static fields keep their value across scene loads, so without this reset a replayed
        // level could still read 48 from the last run and complete on its first frame.
        Progress = 0;
        j = 0;
        LevelNumber = PlayerPrefs.GetInt("LevelNumber");
        LevelToBe = PlayerPrefs.GetInt("LevelUnlocked");
    }

    /// <summary>
    /// Completion counter shown on the slider. 48 is the threshold that triggers completion, and
    /// nothing here clamps it.
    /// </summary>
    public static int Progress=0;
    public static int j;
    /// <summary>
    /// Must be assigned in the scene, since Update writes to it every frame before any check.
    /// </summary>
    public Slider Slider;

    // Update is called once per frame

    void Update()
    {
        // Unity clamps the value to the slider's own min and max, so how full the bar looks
        // depends on that range, not on 48.
        Slider.value = Progress;
        // Uses >= rather than == so a jump past the threshold in one step, e.g. 47 to 50, still
        // completes.
        if (Progress>=48)
        {
            // Each branch below differs only in the level number it checks and writes. Unlisted
            // numbers show no panel and no ad, but still reach the self-disable at the end.
            if (PlayerPrefs.GetInt("LevelNumber") == 2)
            {
                // A value of 1 means ads were bought off. Any other value, including the 0
                // PlayerPrefs returns for a missing key, lets ads run.
                if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
                    // Networks are tried in a fixed order and only the first that reports ready is
                    // shown. StartApp is the last resort and is called without a readiness check,
                    // so one interstitial is always attempted.
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show("video");
                    }
                    else if (HZInterstitialAd.IsAvailable())
                    {
                        HZInterstitialAd.Show();
                    }
                    else if (AppLovin.HasPreloadedInterstitial())
                    {
                        AppLovin.ShowInterstitial();
                    }
                    else if (admob.Admob.Instance().isInterstitialReady())
                    {
                        admob.Admob.Instance().showInterstitial();
                    }
                    else
                    {
                        StartAppWrapper.showAd();
                    }
                    // Shown in addition to whichever interstitial ran. The "NLMain" tag is what
                    // the level-selection and main-menu scenes remove when they start.
                    admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250), admob.AdPosition.MIDDLE_RIGHT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain");

                }
                // The panel opens whether or not an ad played.
                LevelCompletePanel.SetActive(true);
                // Raises the unlock only when this level is at or beyond the saved unlock. For
                // example, playing 5 with LevelUnlocked 4 writes 5, while replaying 2 with
                // LevelUnlocked 9 leaves 9, so replays never lower progress.
                if (LevelNumber >= LevelToBe)
                {
                    PlayerPrefs.SetInt("LevelUnlocked", 2);
                }
            }

            else if (PlayerPrefs.GetInt("LevelNumber") == 5)
            {
                if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show("video");
                    }
                    else if (HZInterstitialAd.IsAvailable())
                    {
                        HZInterstitialAd.Show();
                    }
                    else if (AppLovin.HasPreloadedInterstitial())
                    {
                        AppLovin.ShowInterstitial();
                    }
                    else if (admob.Admob.Instance().isInterstitialReady())
                    {
                        admob.Admob.Instance().showInterstitial();
                    }
                    else
                    {
                        StartAppWrapper.showAd();
                    }
                    admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250), admob.AdPosition.MIDDLE_RIGHT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain");

                }
                LevelCompletePanel.SetActive(true);
                if (LevelNumber >= LevelToBe)
                {
                    PlayerPrefs.SetInt("LevelUnlocked", 5);
                }
            }

            else if (PlayerPrefs.GetInt("LevelNumber") == 7)
            {
                if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show("video");
                    }
                    else if (HZInterstitialAd.IsAvailable())
                    {
                        HZInterstitialAd.Show();
                    }
                    else if (AppLovin.HasPreloadedInterstitial())
                    {
                        AppLovin.ShowInterstitial();
                    }
                    else if (admob.Admob.Instance().isInterstitialReady())
                    {
                        admob.Admob.Instance().showInterstitial();
                    }
                    else
                    {
                        StartAppWrapper.showAd();
                    }
                    admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250), admob.AdPosition.MIDDLE_RIGHT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain");


                }
                LevelCompletePanel.SetActive(true);
                if (LevelNumber >= LevelToBe)
                {
                    PlayerPrefs.SetInt("LevelUnlocked", 7);
                }
            }

            else if (PlayerPrefs.GetInt("LevelNumber") == 9)
            {
                if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show("video");
                    }
                    else if (HZInterstitialAd.IsAvailable())
                    {
                        HZInterstitialAd.Show();
                    }
                    else if (AppLovin.HasPreloadedInterstitial())
                    {
                        AppLovin.ShowInterstitial();
                    }
                    else if (admob.Admob.Instance().isInterstitialReady())
                    {
                        admob.Admob.Instance().showInterstitial();
                    }
                    else
                    {
                        StartAppWrapper.showAd();
                    }
                    admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250), admob.AdPosition.MIDDLE_RIGHT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain");

                }
                LevelCompletePanel.SetActive(true);
                if (LevelNumber >= LevelToBe)
                {
                    PlayerPrefs.SetInt("LevelUnlocked", 9);
                }
            }

            else if (PlayerPrefs.GetInt("LevelNumber") == 11)
            {
                if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show("video");
                    }
                    else if (HZInterstitialAd.IsAvailable())
                    {
                        HZInterstitialAd.Show();
                    }
                    else if (AppLovin.HasPreloadedInterstitial())
                    {
                        AppLovin.ShowInterstitial();
                    }
                    else if (admob.Admob.Instance().isInterstitialReady())
                    {
                        admob.Admob.Instance().showInterstitial();
                    }
                    else
                    {
                        StartAppWrapper.showAd();
                    }
                    admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250), admob.AdPosition.MIDDLE_RIGHT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain");

                }
                LevelCompletePanel.SetActive(true);
                if (LevelNumber >= LevelToBe)
                {
                    PlayerPrefs.SetInt("LevelUnlocked", 11);
                }
            }

            else if (PlayerPrefs.GetInt("LevelNumber") == 13)
            {
                if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
                {
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show("video");
                    }
                    else if (HZInterstitialAd.IsAvailable())
                    {
                        HZInterstitialAd.Show();
                    }
                    else if (AppLovin.HasPreloadedInterstitial())
                    {
                        AppLovin.ShowInterstitial();
                    }
                    else if (admob.Admob.Instance().isInterstitialReady())
                    {
                        admob.Admob.Instance().showInterstitial();
                    }
                    else
                    {
                        StartAppWrapper.showAd();
                    }
                    admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250), admob.AdPosition.MIDDLE_RIGHT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain");

                }
                LevelCompletePanel.SetActive(true);
                if (LevelNumber >= LevelToBe)
                {
                    PlayerPrefs.SetInt("LevelUnlocked", 13);
                }
            }
            // Stops Update, so the panel, the ad and the unlock happen once per scene load even
            // though Progress stays at 48 or above.
            enabled = false;

        }
	}
    
}
