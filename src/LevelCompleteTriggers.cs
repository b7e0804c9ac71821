/*
 * Ends a level when a collider tagged FillTrigger enters this object's trigger. It freezes the
 * tractor and hides this trigger so it fires once, then acts according to the level number. Levels
 * 3, 6, 8, 9 and 11 record the unlock, try one interstitial and a native banner unless ads were
 * bought off, and open the completion panel LC in the same step. Levels 4 and 13 instead snap the
 * tractor to a set pose, switch to a fixed camera and play the wheat animations through two
 * chained coroutines, finishing the same way about 15 seconds later. Other level numbers get only
 * the freeze.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Heyzap;
using StartApp;


public class LevelCompleteTriggers : MonoBehaviour
{
    public GameObject Tractor;
    public GameObject LC;
    public GameObject TractorTransform;
    public GameObject Particles;
    public GameObject RCCCam;
    public GameObject Cam;
    public GameObject WheatFloor;
    /// <summary>
    /// Level being played, cached in Start. The unlock rule compares it with LevelToBe; both are
    /// read once, so later writes in this scene don't change the comparison.
    /// </summary>
    int LevelNumber;
    int LevelToBe;
    /// <summary>
    /// Level number carried from Delay to DelayForAnim2, so the delayed unlock writes the level
    /// that started the sequence.
    /// </summary>
    int UnloadingLevel;
    public Animator Anim;
    public Animator AnimWheat;
    // Start is called before the first frame update
    void Start()
    {
         LevelNumber = PlayerPrefs.GetInt("LevelNumber");
        LevelToBe = PlayerPrefs.GetInt("LevelUnlocked");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only colliders tagged FillTrigger have any effect; every other contact is ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "FillTrigger")
        {
            // Disabling the car controller and making the body kinematic stops both input and
            // physics. The unloading branch can then move the tractor by setting its transform
            // directly.
            Tractor.GetComponent<RCC_CarControllerV3>().enabled = false;
            Tractor.GetComponent<Rigidbody>().isKinematic = true;
            // Switching off the collider and renderer, rather than deactivating the object, keeps
            // this component running its coroutines while preventing a second contact from
            // starting them again.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            StartCoroutine(Delay());


        }
    }

    IEnumerator Delay()
    {
        // A zero wait still defers the rest to a later frame, after the freeze above has taken
        // effect.
        yield return new WaitForSeconds(0f);
        // Branches are chosen by the live saved level number. Levels 4 and 13 hand off to the
        // animation chain and return; the rest finish here.
        if (PlayerPrefs.GetInt("LevelNumber") == 4 || PlayerPrefs.GetInt("LevelNumber")==13)
        {
            UnloadingLevel = PlayerPrefs.GetInt("LevelNumber");
            // Places the tractor exactly at the marker object's position and rotation before the
            // animations start.
            Tractor.transform.position = TractorTransform.transform.position;
            Tractor.transform.rotation = TractorTransform.transform.rotation;
            AnimWheat.SetTrigger("WheatUp");
            Anim.SetTrigger("Trigger");
            // Switches from the driving camera to the fixed camera. This file never switches back,
            // because the sequence ends at the completion panel.
            RCCCam.SetActive(false);
            Cam.SetActive(true);
            StartCoroutine(DelayForAnim());
        }

        else if (PlayerPrefs.GetInt("LevelNumber") == 3)
        {
            // Here the unlock is written before the ad. For example, level 3 with LevelUnlocked 2
            // writes 3, while replaying 3 with LevelUnlocked 8 leaves 8.
            if (LevelNumber >= LevelToBe)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 3);
            }
            // A value of 1 means ads were bought off; a missing key reads as 0 and lets ads run.
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                // Only the first ready network in this order is shown. StartApp is the fallback
                // with no readiness check, so one interstitial is always attempted.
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
                // A native banner tagged "NLMain" is added on top of the interstitial; the menu
                // and level-selection scenes remove that tag when they start.
                admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250), admob.AdPosition.MIDDLE_RIGHT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain");

            }
            // No wait follows the ad call, so the panel is activated in the same frame.
            LC.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 6)
        {
            if (LevelNumber >= LevelToBe)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 6);
            }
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
            LC.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 8)
        {
            if (LevelNumber >= LevelToBe)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 8);
            }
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
            LC.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 9)
        {
            if (LevelNumber >= LevelToBe)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 9);
            }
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
            LC.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LevelNumber") == 11)
        {
            if (LevelNumber >= LevelToBe)
            {
                PlayerPrefs.SetInt("LevelUnlocked", 11);
            }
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
            LC.SetActive(true);
        }
    }

    /// <summary>
    /// First stage of the unloading sequence. After 5 seconds the wheat-empty animation, the
    /// particles and the floor pile start, and then the second stage is chained.
    /// </summary>
    IEnumerator DelayForAnim()
    {
        yield return new WaitForSeconds(5);
        AnimWheat.SetTrigger("WheatEmpty");
        Particles.SetActive(true);
        WheatFloor.SetActive(true);
        StartCoroutine(DelayForAnim2());
    }

    IEnumerator DelayForAnim2()
    {
        // Ten more seconds, so the panel appears 15 seconds (5 + 10) after Delay handed off.
        yield return new WaitForSeconds(10);
        Particles.SetActive(false);
        // Same unlock rule as the other levels, using the cached LevelNumber and LevelToBe but
        // writing UnloadingLevel.
        if (LevelNumber >= LevelToBe)
        {
            // UnloadingLevel is always 4 or 13 here, since only those levels start this chain.
            PlayerPrefs.SetInt("LevelUnlocked", UnloadingLevel);
        }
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
        // Reached only through the level 4 and 13 chain; this is where those levels show the
        // completion panel.
        LC.SetActive(true);
    }
}
