using UnityEngine;

/// <summary>
/// Copies another object's rotation every frame so this tyre turns with it.
/// </summary>
public class ParentTyre : MonoBehaviour
{
    public GameObject SetParentTyre;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only rotation is copied; position is left unchanged.
        transform.rotation = SetParentTyre.transform.rotation;
    }
}
