using UnityEngine;

/// <summary>
/// Holds scene references and a wind value; it has no behaviour of its own.
/// </summary>
public class World : MonoBehaviour
{
      public GameObject ship;
      public GameObject playerOne;
      public GameObject playerTwo;
      public float Wind;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
