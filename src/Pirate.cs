using UnityEngine;
/// <summary>
/// Destroys a hole when Fire1 is pressed while inside its 3D trigger.
/// </summary>
public class Pirate : MonoBehaviour
{
    void OnTriggerStay(Collider col) {
        if(col.gameObject.tag=="holes" && Input.GetButtonDown("Fire1")){
            Destroy(col.gameObject);
        }
    }
}
