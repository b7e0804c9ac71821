/*
 * Shows GrainDropBtn while a collider tagged "Level10" is inside this trigger and hides it when
 * that collider leaves.
 */
using UnityEngine;

public class Level10Trig : MonoBehaviour
{
	public GameObject GrainDropBtn;
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "Level10") {
			GrainDropBtn.SetActive (true);
		}
	}
	void OnTriggerExit(Collider other){
		if (other.tag == "Level10") {
			GrainDropBtn.SetActive (false);
		}
	}
}
