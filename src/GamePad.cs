/*
 * Polls the connected joystick names every frame and logs each slot; an empty name marks a slot as
 * disconnected.
 */
using UnityEngine;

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
      
      if (controllers.Length > 0){
          for (int i = 0;i < controllers.Length;i++){
              if (!string.IsNullOrEmpty(controllers[i])){
                  Debug.Log("Controller " + i + " is connected using: " + controllers[i]);
              }else{
                  Debug.Log("Controller: " + i + " is disconnected.");
              }
          }
      }
    }
}
