/*
 * Shows one of three farm surface planes at level start, based on LevelNumber. When the right tool
 * enters in the right level, it swaps planes and adds one to LevelCompleteManager.Progress. The
 * BoxCollider is then disabled so each zone counts once.
 */
using UnityEngine;

public class FarmShapes : MonoBehaviour
{
	public GameObject PlaneRow,PlaneStraight,PlaneSeed,LevelCompletePanel;
	/// <summary>
	/// Static, so every instance shares it and it keeps its value across scene loads.
	/// AnimTriggers(1) sets it to true.
	/// </summary>
	public static bool RowerDown=false;
	public Animator[] Anim;
	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("LevelNumber") >= 3 && PlayerPrefs.GetInt ("LevelNumber") <= 5) {
			PlaneRow.SetActive (true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") >= 6 && PlayerPrefs.GetInt ("LevelNumber") <= 7) {
			PlaneStraight.SetActive (true);
		} else if (PlayerPrefs.GetInt ("LevelNumber") >= 8 && PlayerPrefs.GetInt ("LevelNumber") <= 9) {
			PlaneSeed.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnTriggerEnter(Collider other){
		// Each tool counts only in one level: Rower in level 2, SeedLine in 5 and SeedDrop in 7.
		// Other tag and level pairs do nothing.
		if (other.tag == "Rower" &&PlayerPrefs.GetInt("LevelNumber")==2) {
			PlaneRow.SetActive (true);
			LevelCompleteManager.Progress++;
			this.gameObject.GetComponent<BoxCollider> ().enabled = false;
		} else if (other.tag == "SeedLine" &&PlayerPrefs.GetInt("LevelNumber")==5) {
			PlaneRow.SetActive (false);
			PlaneStraight.SetActive (true);
			LevelCompleteManager.Progress++;
			this.gameObject.GetComponent<BoxCollider> ().enabled = false;
		}
			else if (other.tag == "SeedDrop" &&PlayerPrefs.GetInt("LevelNumber")==7) {
				PlaneRow.SetActive (false);
				PlaneStraight.SetActive (true);
				PlaneSeed.SetActive (true);
				LevelCompleteManager.Progress++;
			this.gameObject.GetComponent<BoxCollider> ().enabled = false;
			}
	}
	/// <summary>
	/// Only i == 1 does anything: it fires "RowerDown" on Anim[0], which must be assigned.
	/// </summary>
	public void AnimTriggers(int i){
		if (i == 1) {
			Anim [0].SetTrigger ("RowerDown");
			RowerDown = true;
		}
	}
}
