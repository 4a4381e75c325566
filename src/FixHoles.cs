/*
 * Handles a repair when this trigger overlaps a hole: it pins the parent on the hole, pauses
 * physics and LookAt for one second, and reports the hole to BombSpawner.
 */
using UnityEngine;

public class FixHoles : MonoBehaviour
{
    public Animator repairAnimator;

    public Rigidbody2D rb;
    public GameObject parent;
    public GameObject lookAtParent;
    public BombSpawner myBobSpawner;
    public playSound mySound;
    void Start()
    {
        repairAnimator=GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Tag "holes" marks the repairable objects.
    /// </summary>
    void OnTriggerStay2D(Collider2D col) {
        if(col.gameObject.tag=="holes"){
            parent.transform.position=col.transform.position;
            lookAtParent.GetComponent<LookAt>().enabled=false;
           repairAnimator.SetTrigger("repair");
        rb.simulated=false;
        Invoke("StartSimulation",1f);
        // holeRepaired deactivates the hole, which stops further trigger calls for it.
        myBobSpawner.holeRepaired(col.gameObject);
        mySound.PlayRepair();
        }
        
    }
    void StartSimulation(){
        rb.simulated=true;
        lookAtParent.GetComponent<LookAt>().enabled=true;
    }
}
