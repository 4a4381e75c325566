using UnityEngine;

/// <summary>
/// Holds no logic yet beyond the empty Unity callbacks.
/// </summary>
public class windTest : MonoBehaviour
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
