using UnityEngine;

/// <summary>
/// Has no behaviour; the component does nothing when attached.
/// </summary>
public class Level3carriageFill : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
