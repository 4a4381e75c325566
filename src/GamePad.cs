using UnityEngine;

/// <summary>
/// Lists connected joysticks and logs each slot's state every frame.
/// </summary>
public class GamePad : MonoBehaviour
{
    public string[] controllers;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
controllers=Input.GetJoystickNames();
          
      string[] temp = Input.GetJoystickNames();
      
      if (temp.Length > 0){
          for (int i = 0;i < temp.Length;i++){
              // An empty name marks a slot whose controller was unplugged.
              if (!string.IsNullOrEmpty(temp[i])){
                  Debug.Log("Controller " + i + " is connected using: " + temp[i]);
              }else{
                  Debug.Log("Controller: " + i + " is disconnected.");
              }
          }
      }
    }
}
