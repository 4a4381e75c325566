/*
 * Shows the current score and the high score as three digit sprites each. Slot 0 holds the ones
 * digit and allNumbers is indexed by digit value. Both values are capped at 999.
 */
using UnityEngine;

public class scoreBoard : MonoBehaviour
{
    public Sprite []allNumbers;
    public int nowScore;
    public int highScore;
    public  GameObject[] scoreNumbers;
    public  GameObject[] hiScoreNumbers;
    string stringNumber;
    int num1;
    int num2;
    int num3;
   /// <summary>
   /// Raises highScore from nowScore when it is higher, then redraws the high score digits.
   /// </summary>
   public void CheckHighScore(){
        
        Debug.Log("Check highcores");
        if(nowScore>highScore){
            highScore=nowScore;
        }
        SetHiScore();

    }
    /// <summary>
    /// Only clears the value and does not redraw; StartGame pairs this with SetScore(0), which
    /// redraws without touching nowScore.
    /// </summary>
    public void ResetScore(){
        nowScore=0;
    }
   public void SetScore(int num){
       // A score of zero returns early after drawing three zeros, so nowScore is left as it was.
       if(num==0){
           
        scoreNumbers[0].GetComponent<SpriteRenderer>().sprite=allNumbers[0];
        scoreNumbers[1].GetComponent<SpriteRenderer>().sprite=allNumbers[0];
        scoreNumbers[2].GetComponent<SpriteRenderer>().sprite=allNumbers[0];
        
        return;
       }
       nowScore=num;
       
       // Caps the score at three digits; 1200 shows as 999.
       if(nowScore>999){
           nowScore=999;
       }
        stringNumber=nowScore.ToString();
        
        
        // Every slot is reset to zero first, so unused leading slots show 0, for example 7 as 007.
        scoreNumbers[0].GetComponent<SpriteRenderer>().sprite=allNumbers[0];
        scoreNumbers[1].GetComponent<SpriteRenderer>().sprite=allNumbers[0];
        scoreNumbers[2].GetComponent<SpriteRenderer>().sprite=allNumbers[0];
        
        
        // For 42 the string has length 2, so "2" goes to slot 0, "4" to slot 1, and slot 2 keeps
        // the zero set above.
        if(stringNumber.Length==1){
            
            num1=int.Parse(stringNumber.Substring(0,1));
              scoreNumbers[0].GetComponent<SpriteRenderer>().sprite=allNumbers[num1];

        }else if(stringNumber.Length==2){
            num1=int.Parse(stringNumber.Substring(1,1));
            scoreNumbers[0].GetComponent<SpriteRenderer>().sprite=allNumbers[num1];
            num2=int.Parse(stringNumber.Substring(0,1));
              scoreNumbers[1].GetComponent<SpriteRenderer>().sprite=allNumbers[num2];
        }else if(stringNumber.Length==3){
            // For 305, "5" goes to slot 0, "0" to slot 1 and "3" to slot 2.
            num1=int.Parse(stringNumber.Substring(2,1));
            scoreNumbers[0].GetComponent<SpriteRenderer>().sprite=allNumbers[num1];
            num2=int.Parse(stringNumber.Substring(1,1));
              scoreNumbers[1].GetComponent<SpriteRenderer>().sprite=allNumbers[num2];
            num3=int.Parse(stringNumber.Substring(0,1));
              scoreNumbers[2].GetComponent<SpriteRenderer>().sprite=allNumbers[num3];
        
        }

   }

   /// <summary>
   /// Uses the same digit layout as SetScore. It needs no zero shortcut, because 0 becomes "0" and
   /// takes the one-digit branch.
   /// </summary>
   public void SetHiScore(){
       if(highScore>999){
           highScore=999;
       }
        stringNumber=highScore.ToString();
        
        
        hiScoreNumbers[0].GetComponent<SpriteRenderer>().sprite=allNumbers[0];
        hiScoreNumbers[1].GetComponent<SpriteRenderer>().sprite=allNumbers[0];
        hiScoreNumbers[2].GetComponent<SpriteRenderer>().sprite=allNumbers[0];
        
        
        if(stringNumber.Length==1){
            
            num1=int.Parse(stringNumber.Substring(0,1));
              hiScoreNumbers[0].GetComponent<SpriteRenderer>().sprite=allNumbers[num1];

        }else if(stringNumber.Length==2){
            num1=int.Parse(stringNumber.Substring(1,1));
            hiScoreNumbers[0].GetComponent<SpriteRenderer>().sprite=allNumbers[num1];
            num2=int.Parse(stringNumber.Substring(0,1));
              hiScoreNumbers[1].GetComponent<SpriteRenderer>().sprite=allNumbers[num2];
        }else if(stringNumber.Length==3){
            num1=int.Parse(stringNumber.Substring(2,1));
            hiScoreNumbers[0].GetComponent<SpriteRenderer>().sprite=allNumbers[num1];
            num2=int.Parse(stringNumber.Substring(1,1));
              hiScoreNumbers[1].GetComponent<SpriteRenderer>().sprite=allNumbers[num2];
            num3=int.Parse(stringNumber.Substring(0,1));
              hiScoreNumbers[2].GetComponent<SpriteRenderer>().sprite=allNumbers[num3];
        
        }
   }
}
