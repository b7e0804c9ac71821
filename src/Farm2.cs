using UnityEngine;

/// <summary>
/// A field zone that advances the level's progress the first time the tool that level needs passes
/// through it.
/// </summary>
public class Farm2 : MonoBehaviour
{
	public GameObject PlaneRow,PlaneStraight,PlaneSeed;
	// Use this for initialization
	void Start ()
	{
		// Restores the field look left by earlier steps for later levels.
		if (PlayerPrefs.GetInt ("LevelNumber") >= 6 && PlayerPrefs.GetInt ("LevelNumber") <= 9) {
			PlaneRow.SetActive (true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") >= 10 && PlayerPrefs.GetInt ("LevelNumber") <= 13) {
			PlaneStraight.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "Rower" &&PlayerPrefs.GetInt("LevelNumber")==5) {
			PlaneRow.SetActive (true);
			LevelCompleteManager.Progress++;
			// Disabling the collider makes each zone count once, so LevelCompleteManager.Progress
			// rises by exactly one per zone.
			this.gameObject.GetComponent<BoxCollider> ().enabled = false;
		} else if (other.tag == "SeedLine" &&PlayerPrefs.GetInt("LevelNumber")==9) {
			PlaneRow.SetActive (false);
			PlaneStraight.SetActive (true);
			LevelCompleteManager.Progress++;
			this.gameObject.GetComponent<BoxCollider> ().enabled = false;
		}
		else if (other.tag == "SeedDrop" &&PlayerPrefs.GetInt("LevelNumber")==13) {
			PlaneRow.SetActive (false);
			PlaneStraight.SetActive (true);
			PlaneSeed.SetActive (true);
			LevelCompleteManager.Progress++;
			this.gameObject.GetComponent<BoxCollider> ().enabled = false;
		}
	}
}
