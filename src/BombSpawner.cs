/*
 * Runs one round of the game: any key on the title screen calls StartGame, which resets the holes
 * and score and schedules spawnBomb with Invoke. spawnBomb shows a hidden hole from the left and
 * right pools in turn and reschedules itself with a shrinking delay. FixHoles calls holeRepaired,
 * which hides the hole again and puts it back in its pool. A separate timePassed chain drains
 * timerImage every 5 seconds and calls GameOver at maxGameTime, and any key on the game over
 * screen returns to the title.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class BombSpawner : MonoBehaviour
{
    public Movement2d  playerMov;
    public GameObject gameOverScreen;
    public GameObject titleScreen;

    public static bool gameOver;
    /// <summary>
    /// Static, so one value is shared by every BombSpawner; initBombHoles resets it to
    /// bombTimerDefault each round.
    /// </summary>
    public static float bombTimer;
    public float bombTimerDefault=3f;
    public float bombTimerMinimum=1f;
    public float bombDecrease=.1f;
    public int maxBombsOnScreen=5;
    public int bombsOnScreen;
    public int bombsFixed=0;
    public int highScore;
    public bool gameActive=true;
    public scoreBoard myScoreBoard;
    public GameObject[] bombHoles;
    public playSound mySoundPlayer;
    /// <summary>
    /// Pools of holes that are hidden and free to spawn, split by which side of middle their x lies
    /// on.
    /// </summary>
    List<GameObject> leftHoles=new List<GameObject>();
    List<GameObject> leftHolesUsed=new List<GameObject>();
    List<GameObject> rightHoles=new List<GameObject>();
    List<GameObject>rightHolesUsed=new List<GameObject>();
    float counter=5f;
    private Vector3 BombPosition ; 
    /// <summary>
    /// X coordinate that splits holes into left and right; a hole exactly at middle counts as
    /// right.
    /// </summary>
    float middle=0f;
	string lastSide;
	public Image timerImage;
	public float secondToNext;
    public float gameTime;
    public float decreaseAmount;
	int myTimer=0;
    public Rigidbody2D playerRb;
    public Animator pirateAnim;
    public Animator pirateArmAnim;
    public int maxGameTime;
	void Start()
    {
        initBombHoles();
        gameActive=false;
        showTitle();
    }
    void Update()
    {   
        // The title check runs before the game over check, so the press that RestartGame turns
        // into the title screen cannot also start a game in the same frame.
        if(Input.anyKeyDown && titleScreen.activeSelf==true){
            HideTitle();
            StartGame();
			myTimer=0;
			// With maxGameTime 60 there are 12 ticks, so a decreaseAmount of 1/12 empties
			// timerImage exactly when GameOver fires.
			Invoke("timePassed",5f);
        }

        if(Input.anyKeyDown && gameOverScreen.activeSelf==true){
            RestartGame();
        }
    }
	/// <summary>
	/// Each tick adds 5 seconds and either ends the game or schedules the next tick, so only one
	/// chain of timePassed is ever pending.
	/// </summary>
	private void timePassed(){
		myTimer+=5;
		timerImage.fillAmount-=decreaseAmount;
		if(myTimer>=maxGameTime){
			GameOver();
		}
       
		else{
			 Invoke("timePassed",5f);
		}
	}
    private void StartGame(){
        bombsFixed=0;
        myScoreBoard.SetScore(bombsFixed);
        initBombHoles();
        gameActive=true;
        myScoreBoard.ResetScore();
        mySoundPlayer.PlayFx(7);
        playerMov.enabled=true;
        playerRb.constraints=RigidbodyConstraints2D.None;
        // This assignment replaces the previous one, so only X stays frozen, undoing the FreezeAll
        // that GameOver set.
        playerRb.constraints=RigidbodyConstraints2D.FreezePositionX;
		
        foreach(GameObject bombs in bombHoles){
            bombs.GetComponent<CircleCollider2D>().enabled=true;

        }
        // bombTimer was just reset by initBombHoles, so the first hole appears after
        // bombTimerDefault seconds.
        Invoke("spawnBomb",bombTimer);
    }
    private void CheckHighScore(){
        
        Debug.Log("Check highcores");
        if(bombsFixed>highScore){
            highScore=bombsFixed;
        }

    }
    private void GameOver(){
        gameActive=false;
        CancelInvoke("spawnBomb");
        // The scoreboard keeps its own high score, separate from the highScore field that
        // CheckHighScore updates below.
        myScoreBoard.CheckHighScore();
        mySoundPlayer.PlayFx(6);
        playerMov.enabled=false;
        playerRb.constraints=RigidbodyConstraints2D.FreezeAll;
        foreach(GameObject bombs in bombHoles){
            bombs.GetComponent<CircleCollider2D>().enabled=false;

        }
        gameOverScreen.SetActive(true);
        CheckHighScore();
        pirateAnim.SetBool("running",false);
        pirateArmAnim.SetBool("pulling",false);
    }
    public void RestartGame(){
		
        showTitle();
		timerImage.fillAmount=1f;
    }
    /// <summary>
    /// Uses the same x test as initBombHoles, so a repaired hole goes back to the pool of the side
    /// it came from.
    /// </summary>
    public void holeRepaired(GameObject myObject){
        bombsFixed+=1;
        myScoreBoard.SetScore(bombsFixed);
        myObject.SetActive(false);
        if(myObject.transform.position.x<middle){
            leftHoles.Add(myObject);
        }else {
            rightHoles.Add(myObject);
        }
        bombsOnScreen-=1;
    }

   

    void spawnBomb(){
        // The side due next hands its turn to the other side when its pool is empty.
        if(lastSide=="left" && rightHoles.Count==0 || lastSide=="right" && leftHoles.Count==0){
            lastSide=lastSide=="left" ? "right" : "left";
        }
        // If both pools are empty nothing spawns, but the rescheduling below still runs.
        if(gameActive==true && leftHoles.Count+rightHoles.Count>0){
            if(lastSide=="left"){
                // lastSide names the side spawned last, so "left" picks from the right pool;
                // Random.Range on ints excludes the upper bound.
                int rand=Random.Range(0,rightHoles.Count);
                rightHoles[rand].SetActive(true);
                lastSide="right";
                rightHoles.Remove(rightHoles[rand]);
            }
            
            else {
                int rand=Random.Range(0,leftHoles.Count);
                leftHoles[rand].SetActive(true);
                lastSide="left";
                leftHoles.Remove(leftHoles[rand]);
            }
        bombsOnScreen+=1;
        mySoundPlayer.PlayFx(1);
        }

        // The delay is checked before it is reduced, so it can end one step below the minimum:
        // with 3, 0.1 and 1, it goes from about 1.0 to about 0.9 and then stays there.
        if(gameActive==true){
            Invoke("spawnBomb",bombTimer);
        if(bombTimer>=bombTimerMinimum){
            bombTimer-=bombDecrease;
        }

        }
        
    }
    private void HideTitle(){
        titleScreen.SetActive(false);
    }
    private void showTitle(){
        titleScreen.SetActive(true);
        gameOverScreen.SetActive(false);
    }
    /// <summary>
    /// Rebuilds both pools from bombHoles and hides every hole. It also picks a random side so that
    /// the first spawn's side varies.
    /// </summary>
    public void initBombHoles(){
        bombTimer=bombTimerDefault;
       leftHoles.Clear();
       rightHoles.Clear(); 
       
        foreach(GameObject bombs in bombHoles){
            if(bombs.transform.position.x<middle){
                leftHoles.Add(bombs);

            }else{
                rightHoles.Add(bombs);
            }
            bombs.SetActive(false);

        }
        // Random.Range(0,2) on ints returns 0 or 1.
        int rand=Random.Range(0,2);
        if(rand==0)
        {
            lastSide= "left";
        }else{
            lastSide="right";
        }
	}


    public void playTitle(){
        mySoundPlayer.PlayFx(7);
    }
    public void playGameOver(){
        mySoundPlayer.PlayFx(6);
    }





}
