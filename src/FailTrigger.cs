/*
 * Shows the level-fail panel when a Player-tagged collider enters this trigger and, unless ads are
 * unlocked, tries interstitial providers in turn and then a native banner; a flag limits this to
 * the first entry.
 */
using UnityEngine;

public class FailTrigger : MonoBehaviour {

	public GameObject LevelFailPanel;
	 bool once = true;

	// Use this for initialization
	void Start () {
        once = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && once)
		{
			LevelFailPanel.gameObject.SetActive(true);
            // An ADSUNLOCK value of 1 skips all ads; a missing key reads as 0, so ads show.
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                // Each provider is tried only when the previous one has nothing ready; the last
                // one shows without a check.
                if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                }
                else
                {
                    if (UnityEngine.Advertisements.Advertisement.IsReady())
                    {
                        UnityEngine.Advertisements.Advertisement.Show("video");
                    }
                    else
                    {
                        if (AppLovin.HasPreloadedInterstitial())
                        {
                            AppLovin.ShowInterstitial();
                        }
                        else
                        {
                            if (admob.Admob.Instance().isInterstitialReady()) { admob.Admob.Instance().showInterstitial(); }
                            else
                            {
                                StartApp.StartAppWrapper.showAd();
                            }
                        }
                    }
                }
                // Requested whichever interstitial ran.
                admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250), admob.AdPosition.MIDDLE_RIGHT, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID", "NLMain");
            }
            // Cleared here so later entries do nothing.
            once = false;
		}

	}
}
