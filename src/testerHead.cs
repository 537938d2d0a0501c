/*
 * Test harness: moves this object directly from joystick input, logs the two buttons, and maps
 * keys to health and power changes so the bars can be checked.
 */
using UnityEngine;

public class testerHead : MonoBehaviour
{
    controller controller;
    public GameObject api;
    Vector3 myjoyStick;
    float speed = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
        controller = api.GetComponent<controller>();
    }

    // Update is called once per frame
    void Update()
    {
        controller.follow_Head(transform.position);
        myjoyStick = controller.GetUserInput();
        // Speed is 0.5 × strength, so full key input moves 5 units per second.
        transform.Translate( new Vector3(myjoyStick.x , myjoyStick.y,0) * Time.deltaTime*speed* myjoyStick.z, Space.Self);
        if(controller.Button1_down()){
            Debug.Log("b1" + " down");
        }
        if(controller.Button2_down()){
            Debug.Log("b2" + " down");
        }
        if(Input.GetKey("q")){
            // GetKeyDown is true only in the frame Shift goes down. The large step therefore
            // happens once while the letter is held, and every other frame takes the small step.
            if(Input.GetKeyDown(KeyCode.LeftShift)){
                controller.SetHealth_max(-5);
            }
            else{
                controller.SetHealth_max(-0.5f);
            }
        }
        if(Input.GetKey("w")){
            if(Input.GetKeyDown(KeyCode.LeftShift)){
                controller.SetHealth(-50);
            }
            else{
                controller.SetHealth(-0.5f);
            }
        }
        if(Input.GetKey("e")){
            if(Input.GetKeyDown(KeyCode.LeftShift)){
                controller.SetHealth(50);
            }
            else{
                controller.SetHealth(0.5f);
            }
        }
        if(Input.GetKey("r")){
            if(Input.GetKeyDown(KeyCode.LeftShift)){
                // Raising maximum health by this amount also fills current health by the same
                // amount.
                controller.SetHealth(0, 50);
            }
            else{
                controller.SetHealth(0, 0.5f);
            }
        }
        if(Input.GetKey(KeyCode.A)){
            // A lowers maximum power by 10 each frame it is held. S and D move current power down
            // or up by 10, and F raises both.
            controller.SetPower(0, -10);
        }
        if(Input.GetKey(KeyCode.S)){
            controller.SetPower(-10);
        }
        if(Input.GetKey(KeyCode.D)){
            controller.SetPower(10);
        }
        if(Input.GetKey(KeyCode.F)){
            controller.SetPower(0, 10);
        }
    }
}
