/*
 * Plays clips by index on one AudioSource; clip 1 plays quieter, and repair sounds are picked at
 * random.
 */
using UnityEngine;

public class playSound : MonoBehaviour
{
    public AudioClip[]mySoundClips;
    public AudioSource mySoundSource;
    // Start is called before the first frame update
    void Start()
    {
        mySoundSource=GetComponent<AudioSource>();
    }

   /// <summary>
   /// num is an index into mySoundClips. Index 1 plays at volume 0.3 and the rest at full volume;
   /// the volume stays set on the source.
   /// </summary>
   public void PlayFx(int num)
    {
        
        if(num==1){
            mySoundSource.volume=0.3f;
        }else{
             mySoundSource.volume=1;
        }
        mySoundSource.PlayOneShot(mySoundClips[num]);
    }
    public void PlayRepair(){
         mySoundSource.volume=1;
        // Integer Random.Range excludes 6, so one of clips 2 to 5 plays.
        mySoundSource.PlayOneShot(mySoundClips[Random.Range(2,6)]);
    }
}
