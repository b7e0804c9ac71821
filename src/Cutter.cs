/*
 * Runs one farming level chosen by the PlayerPrefs key "LevelNumber". Start turns on that level's
 * vehicle, camera, arrows, panels and tools, sets the time limit, and starts Timer once a second.
 * Update watches the shared time field and, when it reaches zero, shows the fail panel, stops the
 * timer and may show an ad. UI buttons call the other public methods to attach tools, pause and
 * resume, switch sound, cycle steering, and restart or leave the scene.
 */
using UnityEngine;
using admob;
using StartApp;
using Heyzap;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Cutter : MonoBehaviour
{
	/// <summary>
	/// Spawn points: TractorPosition places the Harvester in level 4, and TractorTop places the
	/// Tractor in level 9.
	/// </summary>
	public Transform TractorPosition,TractorTop;
	/// <summary>
	/// These arrays are read at fixed indices: ArrowTriggers up to 15, InstructionPanels up to 12,
	/// Arrows and AttachBtn up to 7, EquipmentActivators up to 5 and Slider up to 1. Shorter arrays
	/// in the Inspector throw IndexOutOfRangeException when that level or tool is used.
	/// </summary>
	public GameObject[] TractoTireSet1,TractorTireSet2,ArrowTriggers,InstructionPanels,Arrows,Slider,AttachBtn,EquipmentActivators;

	public GameObject Tractor1,Tractor2,VolumeOn,Volumeoff,PausePanel,Trailer,Rower,SeedLine,SeedDrop,Rower2,SeedLine2,SeedDrop2,WaterTank,WaterTank2,PestTank,PestTank2,Lorry,Lorry2,FarmStart,FarmCultivated,FarmSeeded,FarmLined,Harvester,Camera,Tractor,Emptyharvester,StartCutting;

	public GameObject WheatFulLength,WheatHalfCut,WheatLast,Level3Trigger,Farms,Level5Trigger,Level8Trigger,WheatGreen,WheatGreenHalfCut,LevelFailPanel,FarmShapes2,WheatLightYellow,WheatLightYellowHalfCut,TractorNewPosition,LevelComplete,WaterSprayBtn,PestSprayBtn,FarmIndicator,FarmIndicator2,HarvesterCam,TractorCam,ButtonTrigger,LevelCowBackTrigger,LevelLogsTrigger,TRactorNewAttach,TractorGround1,TractorGround2,LevelTractorTrigger,LevelCompleteTractor2;
	/// <summary>
	/// Seconds left in the level. Start sets it for the level, Timer lowers it by one, and Update
	/// fails the level at zero or below. If LevelNumber matches none of 1 to 13, it keeps its
	/// Inspector value.
	/// </summary>
	public float time;
	public Text TimeText;
	/// <summary>
	/// Steering-mode counter for ChangeControls, cycling 0 to 2.
	/// </summary>
	int SteeringMode;
	/// <summary>
	/// Awake runs before Start, so the steering settings and the banner are in place before the
	/// level is built.
	/// </summary>
	void Awake()
	{
		SteeringMode=0;
        // Every level starts on the default steering, with both wheel and accelerometer steering
        // off, which matches the SteeringMode 0 state of ChangeControls.
        RCC_Settings.Instance.useSteeringWheelForSteering = false;

        RCC_Settings.Instance.useAccelerometerForSteering = false;

		// GetInt returns 0 for a missing key, so ads are shown unless ADSUNLOCK was stored as
		// exactly 1.
		if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
			Admob.Instance ().showBannerRelative (AdSize.SmartBanner, AdPosition.TOP_CENTER, 0,"defaultBanner");

		}
		LevelComplete.SetActive (false);

	}
	void Start () 
	{
		// Update sets enabled to false after a failure, so this turns per-frame checks back on
		// when the scene starts.
		enabled = true;
		// Values 1 and 2 choose the tractor model and its matching tyres. Any other value
		// activates neither set.
		if (PlayerPrefs.GetInt ("Tractors") == 1) {
			Tractor1.SetActive (true);
			foreach (GameObject a in TractoTireSet1) {
				a.SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("Tractors") == 2) {
			Tractor2.SetActive (true);
			foreach (GameObject b in TractorTireSet2) {
				b.SetActive (true);
			}
		}
		// A stored 2 mutes and a stored 1 restores volume, the same values SoundOff and SoundOn
		// write. A missing key (0) leaves the volume and both icons as they are.
		if (PlayerPrefs.GetInt ("SoundOn") == 2) {
			Volumeoff.SetActive (false);
			VolumeOn.SetActive (true);
			AudioListener.volume = 0;
		} else if (PlayerPrefs.GetInt ("SoundOn") == 1) {
			Volumeoff.SetActive (true);
			VolumeOn.SetActive (false);
			AudioListener.volume = 1;
		}
		// Removes the native banners keyed NLMain and NLMain1. Pause and a failed level show
		// NLMain again, and Back removes it.
		if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
			Admob.Instance ().removeNativeBanner ("NLMain");
			Admob.Instance ().removeNativeBanner ("NLMain1");
		}
		// Each branch sets the time limit, arms the level's first arrow trigger and instruction
		// panel, and hands control to one vehicle. Levels 1 and 13 use the Harvester and the
		// others use the Tractor.
		if (PlayerPrefs.GetInt ("LevelNumber") == 1) {
			time = 160;
			ArrowTriggers [0].SetActive (true);
			WheatFulLength.SetActive (true);
			HarvesterCam.SetActive (true);
			// The RCC controller must be enabled and the Rigidbody made non-kinematic together, or
			// the vehicle cannot be driven by physics.
			Harvester.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Harvester.GetComponent<Rigidbody> ().isKinematic = false;
			InstructionPanels [0].SetActive (true);
			Slider [0].SetActive (true);
			Farms.SetActive (true);
            FarmIndicator.SetActive(true);
			ButtonTrigger.SetActive (true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") == 2) {
			time = 160;
			ArrowTriggers [1].SetActive (true);
			Farms.SetActive (true);
			TractorCam.SetActive (true);
			// Only this branch points RCC_Camera at the Tractor in code. The other levels rely on
			// the activated camera object.
			Camera.gameObject.GetComponent<RCC_Camera> ().playerCar = Tractor.transform;
			Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Tractor.GetComponent<Rigidbody> ().isKinematic = false;
			InstructionPanels [1].SetActive (true);
			Slider [1].SetActive (true);
			Arrows [0].SetActive (true);
			EquipmentActivators [0].SetActive (true);
            FarmIndicator.SetActive(true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") == 3) {
			time = 250;
			ArrowTriggers [2].SetActive (true);
			Arrows [6].SetActive (true);
				InstructionPanels [2].SetActive (true);
			TractorGround1.SetActive (true);
			TractorCam.SetActive (true);
			Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Tractor.GetComponent<Rigidbody> ().isKinematic = false;
			Farms.SetActive (true);
			// ButtonTrigger stays off in level 3 until Attach(7) turns it on.
			ButtonTrigger.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelNumber") == 4) {
			time = 200;
                ArrowTriggers [4].SetActive(true);
				Farms.SetActive(true);
                // Level 4 moves the Harvester, not the Tractor, to TractorPosition.
                Harvester.transform.position = TractorPosition.transform.position;
                Harvester.transform.rotation = TractorPosition.transform.rotation;
                Tractor.GetComponent<RCC_CarControllerV3>().enabled = true;
            TractorCam.SetActive(true);
                Tractor.GetComponent<Rigidbody>().isKinematic = false;
            InstructionPanels [4].SetActive (true);
			Arrows [5].SetActive (true);
			EquipmentActivators [5].SetActive (true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") == 5) {
			time = 160;
			ArrowTriggers [5].SetActive (true);
			TractorCam.SetActive (true);
			Farms.SetActive (true);
			Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Tractor.GetComponent<Rigidbody> ().isKinematic = false;
			// Level 5 reuses InstructionPanels[4], the same panel as level 4.
			InstructionPanels [4].SetActive (true);
			Slider [1].SetActive (true);
			Arrows [1].SetActive (true);
			EquipmentActivators [1].SetActive (true);
            FarmIndicator.SetActive(true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") == 6) {
			time = 250;
			ArrowTriggers [6].SetActive (true);
				Farms.SetActive (true);
				TractorCam.SetActive (true);
				Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Tractor.GetComponent<Rigidbody> ().isKinematic = false;
			InstructionPanels [3].SetActive (true);
			Arrows [5].SetActive (true);
			EquipmentActivators [5].SetActive (true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") == 7) {
			time = 160;
			ArrowTriggers [7].SetActive (true);
			TractorCam.SetActive (true);
			Farms.SetActive (true);
			Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Tractor.GetComponent<Rigidbody> ().isKinematic = false;
			InstructionPanels [6].SetActive (true);
			Slider [1].SetActive (true);
			Arrows [2].SetActive (true);
			EquipmentActivators [2].SetActive (true);
            FarmIndicator.SetActive(true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") == 8) {
			time = 300;
			ArrowTriggers [8].SetActive (true);
				Arrows [7].SetActive (true);
				InstructionPanels [7].SetActive (true);
				TractorGround2.SetActive (true);
				TractorCam.SetActive (true);
				Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
				Tractor.GetComponent<Rigidbody> ().isKinematic = false;
            Farms.SetActive(true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") == 9) {
            time = 220;
            ArrowTriggers [10].SetActive (true);
			WheatGreen.SetActive (true);
				// Level 9 starts the Tractor at TractorTop instead of its scene position.
				Tractor.transform.position = TractorTop.transform.position;
				Tractor.transform.rotation = TractorTop.transform.rotation;
				InstructionPanels [8].SetActive (true);
			TractorCam.SetActive (true);
				Trailer.SetActive (true);
				Lorry.SetActive (true);
				Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
				Tractor.GetComponent<Rigidbody> ().isKinematic = false;
				LevelLogsTrigger.SetActive (true);
		}  else if (PlayerPrefs.GetInt ("LevelNumber") == 10) {
			time = 160;
				ArrowTriggers [11].SetActive (true);


				WheatGreen.SetActive (true);
				TractorCam.SetActive (true);
				Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
				Tractor.GetComponent<Rigidbody> ().isKinematic = false;
				InstructionPanels [9].SetActive (true);
				Arrows [4].SetActive (true);
				Slider [0].SetActive (true);
				EquipmentActivators [4].SetActive (true);
            FarmIndicator.SetActive(true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") == 11) {
			time = 260;
			ArrowTriggers [12].SetActive (true);

			TractorCam.SetActive (true);
			Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Tractor.GetComponent<Rigidbody> ().isKinematic = false;
			InstructionPanels [10].SetActive (true);
			WheatLightYellow.SetActive (true);
			Arrows [5].SetActive (true);
			EquipmentActivators [5].SetActive (true);
		}
		else if (PlayerPrefs.GetInt ("LevelNumber") == 12) {
			time = 160;

			ArrowTriggers [14].SetActive (true);

			TractorCam.SetActive (true);
			Tractor.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Tractor.GetComponent<Rigidbody> ().isKinematic = false;
			InstructionPanels [11].SetActive (true);
			WheatLightYellow.SetActive (true);
			Arrows [3].SetActive (true);
			Slider [0].SetActive (true);
			EquipmentActivators [3].SetActive (true);
            FarmIndicator.SetActive(true);

        }
        else if (PlayerPrefs.GetInt ("LevelNumber") == 13) {
			time = 340;

            ButtonTrigger.SetActive(true);
			ArrowTriggers [15].SetActive (true);

			HarvesterCam.SetActive (true);
			WheatLast.SetActive (true);
			Harvester.GetComponent<RCC_CarControllerV3> ().enabled = true;
			Harvester.GetComponent<Rigidbody> ().isKinematic = false;
			InstructionPanels [12].SetActive (true);
			Slider [0].SetActive (true);
			Trailer.SetActive (true);
			Lorry.SetActive (true);
            FarmIndicator.SetActive(true);

			// In level 13 the Harvester is driven, and the Tractor is only repositioned to
			// TractorNewPosition.
			Tractor.transform.position = TractorNewPosition.transform.position;
			Tractor.transform.rotation = TractorNewPosition.transform.rotation;

		}
		// Timer first runs after 1 s and then every 1 s of scaled time, so Pause stops the
		// countdown. For example, level 1 starts at 160 and fails after 160 ticks.
		InvokeRepeating ("Timer", 1, 1);
	}
	/// <summary>
	/// Checks every frame whether the countdown has run out. The failure block ends by disabling
	/// the component, so it runs only once per scene load.
	/// </summary>
	void Update () {
		if (time <= 0) {
			LevelFailPanel.SetActive (true);
			CancelInvoke ("Timer");
			if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
				// Tries the ad networks in a fixed order and shows only the first that is ready:
				// Heyzap interstitial, Unity Ads "video" placement, AppLovin, AdMob interstitial,
				// and otherwise StartApp.
				if (HZInterstitialAd.IsAvailable ()) {
					HZInterstitialAd.Show ();
				}
				else if (Advertisement.IsReady ()) {
					Advertisement.Show ("video");
				} else if (AppLovin.HasPreloadedInterstitial ()) {
					AppLovin.ShowInterstitial ();
				}
				else if(Admob.Instance ().isInterstitialReady ()){
					Admob.Instance ().showInterstitial ();
				}
					else{
						
						StartAppWrapper.showAd ();
					}
				// The NLMain native banner is shown whichever interstitial branch ran.
				Admob.Instance ().showNativeBannerRelative (new AdSize (280, 250), AdPosition.MIDDLE_RIGHT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain");
			}
			// Stops Update so the fail panel and ad are not triggered again on later frames while
			// time stays at or below zero.
			enabled = false;
		}
	}
	/// <summary>
	/// Attaches tool i: it swaps the tool shown on the ground for the hitched version and hides its
	/// arrow and button. For i = 6 to 8, a level-specific goal trigger is also armed.
	/// </summary>
	public void Attach(int i){
		// The Arrows and AttachBtn entries hidden by each branch are at index i - 1. For example,
		// i = 6 hides Arrows[5] and AttachBtn[5].
		if (i==1) {
			Rower2.SetActive (false);
            Trailer.SetActive(true);
            Rower.SetActive (true);
			Arrows [0].SetActive (false);
			AttachBtn [0].SetActive (false);

		}else if(i==2){
            Trailer.SetActive(true);
            SeedLine.SetActive (true);
			SeedLine2.SetActive (false);
			Arrows [1].SetActive (false);
			AttachBtn [1].SetActive (false);

		}
		else if(i==3){
            Trailer.SetActive(true);
            SeedDrop.SetActive (true);
			SeedDrop2.SetActive (false);
			Arrows [2].SetActive (false);
			AttachBtn [2].SetActive (false);

		}
		else if(i==4){
            Trailer.SetActive(true);
            WaterTank.SetActive (true);
			WaterTank2.SetActive (false);
			// Only the water tank, pest tank and tractor attachments (i = 4, 5, 7, 8) turn on
			// ButtonTrigger.
			ButtonTrigger.SetActive (true);
			Arrows [3].SetActive (false);
			AttachBtn [3].SetActive (false);

		}
		else if(i==5){
            Trailer.SetActive(true);
            PestTank.SetActive (true);
			PestTank2.SetActive (false);
			ButtonTrigger.SetActive (true);
			Arrows [4].SetActive (false);
			AttachBtn [4].SetActive (false);

		}
		else if(i==6){
            Trailer.SetActive(true);
            Lorry.SetActive (true);
			Lorry2.SetActive (false);
			Arrows [5].SetActive (false);
			AttachBtn [5].SetActive (false);
			// These are separate checks on one level number, so at most one arms a trigger: level
			// 4 arms Level3Trigger, 6 arms Level5Trigger, 11 arms Level8Trigger, 10 arms
			// LevelCowBackTrigger and 12 arms LevelLogsTrigger. Other levels arm none.
			if (PlayerPrefs.GetInt ("LevelNumber") == 4) {
				Level3Trigger.SetActive (true);
			}
				if (PlayerPrefs.GetInt ("LevelNumber") == 6) {
					Level5Trigger.SetActive (true);
				}
				if (PlayerPrefs.GetInt ("LevelNumber") == 11) {
					Level8Trigger.SetActive (true);
				}
                if (PlayerPrefs.GetInt ("LevelNumber") == 10)
                {
                    LevelCowBackTrigger.SetActive(true);
                }
                if (PlayerPrefs.GetInt("LevelNumber") == 12)
                {
                    LevelLogsTrigger.SetActive(true);
                }

            }
		else if (i == 7)
		{
            Trailer.SetActive(true);
            TRactorNewAttach.SetActive(true);
            TractorGround1.SetActive(false);
            ButtonTrigger.SetActive(true);
			Arrows [6].SetActive (false);
			// Moves the guide from ArrowTriggers[2], which level 3 starts with, to
			// ArrowTriggers[3].
			LevelTractorTrigger.SetActive (true);
			ArrowTriggers [3].SetActive (true);
			ArrowTriggers [2].SetActive (false);
			AttachBtn [6].SetActive (false);
		}
		else if (i == 8)
		{
            Trailer.SetActive(true);
            TRactorNewAttach.SetActive(true);
            TractorGround2.SetActive(false);
            ButtonTrigger.SetActive(true);
			Arrows [7].SetActive (false);
			// Moves the guide from ArrowTriggers[8], which level 8 starts with, to
			// ArrowTriggers[9].
			LevelCompleteTractor2.SetActive (true);
			ArrowTriggers [9].SetActive (true);
			ArrowTriggers [8].SetActive (false);
			AttachBtn [7].SetActive (false);
		}
	}
	/// <summary>
	/// Hides panel i only. The button must pass an index inside InstructionPanels.
	/// </summary>
	public void InstructionOk(int i){

		InstructionPanels [i].SetActive (false);
	}
	public void Restart(){

		// Time.timeScale is global and survives scene loads, so it is reset here in case Pause set
		// it to 0.
		Time.timeScale = 1.0f;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}
	public void Next(){
		SceneManager.LoadScene ("LevelSelection");
	}
	/// <summary>
	/// Initialises StartApp before a possible StartApp ad. It shows the AdMob interstitial if
	/// ready, otherwise a StartApp ad, then loads the "Main" scene.
	/// </summary>
	public void MainMenu(){
		StartAppWrapper.init ();
		if (Admob.Instance ().isInterstitialReady ()) {
			Admob.Instance ().showInterstitial ();
		} else {

			StartAppWrapper.showAd ();
		}
		SceneManager.LoadScene ("Main");
	}
	public void Quit(){

		Application.Quit ();
	}
	public void Pause(){
		if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
			Admob.Instance ().showNativeBannerRelative (new AdSize (280, 250), AdPosition.MIDDLE_RIGHT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "NLMain");
		}
		// A timeScale of 0 freezes physics and the scaled-time Timer calls until Back sets it to
		// 1.
		Time.timeScale = 0f;
		PausePanel.SetActive (true);
	}
	public void Back(){

		// Removes the native banner that Pause showed, under the same ADSUNLOCK check.
		if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
			Admob.Instance ().removeNativeBanner ("NLMain");

		}
		Time.timeScale = 1.0f;
		PausePanel.SetActive (false);
	}
	public void SoundOn(){
		// Storing 1 lets the next Start restore full volume and the matching icons.
		PlayerPrefs.SetInt ("SoundOn", 1);
		AudioListener.volume = 1;
		// SoundOn switches VolumeOn off and Volumeoff on, as Start shows the icons for the same
		// state.
		VolumeOn.SetActive (false);
		Volumeoff.SetActive (true);
	}
	public void SoundOff(){
		// Storing 2 makes the next Start mute again.
		PlayerPrefs.SetInt ("SoundOn", 2);
		AudioListener.volume = 0;
		VolumeOn.SetActive (true);
		Volumeoff.SetActive (false);
	}

	void Timer(){
		// A whole-number float prints without decimals, so after the first tick at 160 the label
		// reads "Time : 159".
		time = time - 1;
		TimeText.text = "Time : " + time;

	}
		public void ChangeControls(){
		// Trace: 0 becomes 1 for the steering wheel, 1 becomes 2 for the accelerometer, and 2
		// becomes 3, which turns both off and resets to 0. The next press starts the cycle again.
		SteeringMode++;
		if (SteeringMode == 1) {

			RCC_Settings.Instance.useSteeringWheelForSteering = true;
			RCC_Settings.Instance.useAccelerometerForSteering = false;


		} else if (SteeringMode ==2) {

			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			RCC_Settings.Instance.useAccelerometerForSteering = true;


		} else if (SteeringMode == 3) {

			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			SteeringMode = 0;

		}
	}
}
