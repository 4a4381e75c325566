/*
 * Changes yPos from vertical input, clamps it between minHeight and maxHeight, and uses it as this
 * object's sphere radius. yPos also sets playerTwo's offset below this object.
 */
using UnityEngine;

public class Viking : MonoBehaviour
{
    public GameObject playerTwo;
    public float yPos;
    public float minHeight;
    public float maxHeight=2f;
    float offsetY;
    // Update is called once per frame
    void Update()
    {
        if(Input.GetAxis("Vertical")>0f){
            // Both branches subtract the axis, so up lowers yPos and down raises it. The change is
            // per frame and is not scaled by deltaTime.
            yPos-=Input.GetAxis("Vertical");
        }
        if(Input.GetAxis("Vertical")<0f){
            yPos-=Input.GetAxis("Vertical");
        }
        yPos=Mathf.Clamp(yPos,minHeight,maxHeight);
        transform.GetComponent<SphereCollider>().radius=yPos;

        // Sets playerTwo's local y to this object's world y minus yPos.
        Vector3 newPos=new Vector3(0,transform.position.y-yPos,0);
        playerTwo.transform.localPosition=newPos;
        playerTwo.transform.localRotation=transform.localRotation;
    }
}
