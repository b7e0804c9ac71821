/*
 * Watches this object's trigger for other colliders. A collider tagged "Attach" shows the Attach
 * button, but only when this object's tag is one of seven tool or vehicle tags. A collider tagged
 * "Front" shows ReverseOnly.
 */
using UnityEngine;

public class EquipmentAttach : MonoBehaviour
{
	public GameObject Attach,ReverseOnly;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "Attach" &&this.gameObject.tag=="Rower" ) {
			Attach.SetActive (true);
			
		} else if (other.tag == "Attach" &&this.gameObject.tag=="SeedLine" ) {
			Attach.SetActive (true);
			
		}
		else if (other.tag == "Attach" &&this.gameObject.tag=="SeedDrop" ) {
			Attach.SetActive (true);
			
		}
		else if (other.tag == "Attach" &&this.gameObject.tag=="WaterTank" ) {
			Attach.SetActive (true);
			
		}
		else if (other.tag == "Attach" &&this.gameObject.tag=="PestTank" ) {
			Attach.SetActive (true);
			
		}
		else if (other.tag == "Attach" &&this.gameObject.tag=="Lorry" ) {
			Attach.SetActive (true);
			
		}
		else if (other.tag == "Attach" &&this.gameObject.tag=="Tractor" ) {
			Attach.SetActive (true);
			
		}
		else if (other.tag == "Front") {
			ReverseOnly.SetActive (true);
		}

	}
	/// <summary>
	/// Any exit hides both objects, whatever the leaving collider's tag.
	/// </summary>
	void OnTriggerExit(Collider other){
		Attach.SetActive (false);
		ReverseOnly.SetActive (false);

	}
}
