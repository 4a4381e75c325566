/*
 * Reads the Horizontal and Vertical axes each frame. Horizontal moves this object's x between
 * xPosMin and xPosMax. Vertical changes yPos, which becomes the DistanceJoint2D length and also
 * sets the drag on playerTwoRb.
 */
using UnityEngine;
using UnityEngine.InputSystem;
public class Movement2d : MonoBehaviour{
    public KeyCode left;
    public KeyCode right;
    public KeyCode up;
    public KeyCode Down;
    public Gamepad gamePad;

     public float xPos;
        public float yPos;
        public float speed;
        public float xPosMin;
        public float xPosMax;
        public float yPosMin;
        public float yPosMax;
        public GameObject climber;
        public Animator playerOneLegsAnim;
        public Animator playerOneArmsAnim;
        public Animator climberAnim;
        public DistanceJoint2D distJoint;
        public Rigidbody2D playerTwoRb;
        private Rigidbody2D thisRB;
        public float climbSpeed;
        float percent;
        void Start(){
            thisRB=GetComponent<Rigidbody2D>();
        }
        void Update(){

     

            // The bound is checked before the step, so xPos can pass xPosMax or xPosMin by one
            // frame's movement.
            if (Input.GetAxis("Horizontal")>0f && xPos<=xPosMax){
                playerOneLegsAnim.SetBool("running",true);
                xPos+=(Input.GetAxis("Horizontal")*Time.deltaTime*speed);
            }
            
            if (Input.GetAxis("Horizontal")<0f && xPos>=xPosMin){
                playerOneLegsAnim.SetBool("running",true);
                xPos+=(Input.GetAxis("Horizontal")*Time.deltaTime*speed);
            }else if(Input.GetAxis("Horizontal")==0f){
                playerOneLegsAnim.SetBool("running",false);
            } 





            // Up only shrinks yPos while it is at least yPosMax, and down only grows it while it
            // is at most yPosMin. So yPos stops near yPosMax going down and near yPosMin going up.
            // The step uses climbSpeed alone, not the size of the axis input.
            if (Input.GetAxis("Vertical")>0f && yPos>=yPosMax){
                playerOneArmsAnim.SetBool("pulling",true);
                yPos-=(1f*Time.deltaTime*climbSpeed);

            }
            
            if (Input.GetAxis("Vertical")<0f && yPos<=yPosMin){
                playerOneArmsAnim.SetBool("pulling",true);
                yPos+=(1f*Time.deltaTime*climbSpeed);
            }else if(Input.GetAxis("Vertical")==0f){
                playerOneArmsAnim.SetBool("pulling",false);
            } 
            transform.position=new Vector3(xPos,transform.position.y,transform.position.z);
            // yPos becomes the rope length between the two players.
            distJoint.distance=(yPos);

            //get the percentage from min to max and change the drag of player two  accodigly
            percent=Mathf.InverseLerp(yPosMin,yPosMax,yPos);
            // The 0 to 1 fraction becomes a drag between 0.4 and 0.9; for example, halfway gives
            // 0.5/2+0.4 = 0.65.
            percent/=2f;
            percent+=.4f;
            playerTwoRb.drag=percent;

        }
}
