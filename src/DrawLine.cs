/*
 * Draws a thin white line between two transforms and refreshes both ends in LateUpdate, so the
 * line follows objects that moved during Update.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour {
    private LineRenderer lineRenderer;
    private float counter;
    private float dist;

    public Transform origin;
    public Transform destination;

    public float roundedX;

    public float lineDrawSpeed;


    void Start(){
        lineRenderer=GetComponent<LineRenderer>();

        lineRenderer.SetPosition(0,origin.transform.position);

        lineRenderer.startWidth=.05f;
        lineRenderer.endWidth=.05f;

        // The material is created at runtime from the built-in Sprites/Default shader.
        lineRenderer.material = new Material(Shader.Find("Sprites/Default")); 
        lineRenderer.startColor=Color.white;
        lineRenderer.endColor=Color.white;
    }
   
    void LateUpdate(){
            lineRenderer.SetPosition(0,origin.transform.position);
            lineRenderer.SetPosition(1,destination.transform.position);
    }
}
