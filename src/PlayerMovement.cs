/*
 * Moves player one along x and player two along local y, each clamped to its own range. It also
 * builds a rotationFactor that swings playerTwoRotation through DOTween's DORotate.
 */
using UnityEngine;
using DG.Tweening;


public class PlayerMovement : MonoBehaviour
{
    public float minPlayerOneX;
    public float maxPlayerOneX;
    public float playerOneSpeed=3f;
    private float playerOnePosX;

    public GameObject playerTwoRotation;
    public GameObject playerTwo;
    public float playerTwoSpeed=3f;
    public float minPlayerTwoY;
    public float maxPlayerTwoY=5f;
    public float PlayerTwoPosY;

    public float rotationFactor;
    public float rotationAngle;
    public float rotationSpeed;
    public float wind;
    // Update is called once per frame
    void Update()
    {
        // Each frame rotationFactor eases back toward 0 by the fraction Time.deltaTime.
        rotationFactor=Mathf.Lerp(rotationFactor,0,Time.deltaTime);

        if(Input.GetAxis("Horizontal")>0f && playerOnePosX <= maxPlayerOneX){
            playerOnePosX+=(Input.GetAxis("Horizontal")*Time.deltaTime*playerOneSpeed);
            // The increase scales with position, not direction. For example, x 2, deltaTime 0.02
            // and rotationSpeed 10 add 0.4, and a negative x gives a negative amount.
            rotationFactor+=(playerOnePosX*Time.deltaTime*rotationSpeed);
            rotationAngle+=rotationFactor;

        }
        if(Input.GetAxis("Horizontal")<0f && playerOnePosX >= minPlayerOneX){
            playerOnePosX+=(Input.GetAxis("Horizontal")*Time.deltaTime*playerOneSpeed);
            rotationFactor+=(playerOnePosX*Time.deltaTime*rotationSpeed);
            rotationAngle-=rotationFactor;
        }
        // The clamp removes any overshoot left by the bound check above.
        playerOnePosX=Mathf.Clamp(playerOnePosX,minPlayerOneX,maxPlayerOneX);
        transform.position=new Vector3(playerOnePosX,transform.position.y,transform.position.z);





        if(Input.GetAxis("Vertical")>0f && PlayerTwoPosY <= maxPlayerTwoY){
            PlayerTwoPosY+=(Input.GetAxis("Vertical")*Time.deltaTime*playerTwoSpeed);

        }
        if(Input.GetAxis("Vertical")<0f && PlayerTwoPosY >= minPlayerTwoY){
            PlayerTwoPosY+=(Input.GetAxis("Vertical")*Time.deltaTime*playerTwoSpeed);

        
        }
        PlayerTwoPosY=Mathf.Clamp(PlayerTwoPosY,minPlayerTwoY,maxPlayerTwoY);
        playerTwo.transform.localPosition=new Vector3(playerTwo.transform.localPosition.x,PlayerTwoPosY,playerTwo.transform.localPosition.z);



        // Keeps the swing within ±45 degrees about Z.
        rotationFactor=Mathf.Clamp(rotationFactor,-45f,45f);
        // A new rotation tween starts every frame, lasting Time.deltaTime*rotationSpeed seconds.
        playerTwoRotation.transform.DORotate(new Vector3(0,0,rotationFactor),Time.deltaTime*rotationSpeed);
    }


}
