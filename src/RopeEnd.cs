using UnityEngine;

/// <summary>
/// Holds no logic; it only marks the rope end object.
/// </summary>
public class RopeEnd : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
