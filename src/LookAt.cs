/*
 * Each LateUpdate turns this object toward objectToLookAt, using world Z as the up direction.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public GameObject objectToLookAt;
    void Start()
    {
        
    }

    void LateUpdate()
    {
        transform.LookAt(objectToLookAt.transform,Vector3.forward);
    }
}
