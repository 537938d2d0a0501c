/*
 * Drives the player's head through the shared controller. Each frame it scrolls the view after
 * itself and turns joystick input into a constant force. It also handles a cooldown-limited jump
 * and a power-consuming upward thrust. Hitting ground tagged dieGround resets it to a fixed spot.
 */
using UnityEngine;

public class headMain : MonoBehaviour
{
    controller controller;
    public GameObject api;
    Vector3 myjoyStick;
    float speed = 50f;
    /// <summary>
    /// Jumps left. Reset to 1 on touching ground tagged "ground".
    /// </summary>
    int jump;
    float timer;
    ConstantForce2D force_on_head;
    Collider2D headCollider;
    void OnCollisionEnter2D(Collision2D Collision){
        if(Collision.gameObject.tag == "dieGround"){
            transform.position = new Vector3(-1,-2,0);
            transform.eulerAngles = new Vector3(0,0,0);
            controller.SetDie();
        } 
        switch(Collision.gameObject.tag){
            
            case "dieGround":
                transform.position = new Vector3(-1,-2,0);
                transform.eulerAngles = new Vector3(0,0,0);
                controller.SetDie();
                break;
            case "ground":
                jump = 1;
                break;
            default:
                break;
        }
    }
    void Start()
    {
        headCollider = GetComponent<Collider2D>();
        Application.targetFrameRate = 60;
        controller = api.GetComponent<controller>();
        force_on_head = gameObject.GetComponent<ConstantForce2D>();
        jump = 1;
        timer = 0;
        
    }

    void Update()
    {
        controller.follow_Head(transform.position);
        myjoyStick = controller.GetUserInput();
        if(headCollider.IsTouchingLayers(LayerMask.GetMask("groundLay"))){
             // Force = direction × dt × strength × 50. Full right from the keys at 60 fps gives
             // 1/60·10·50 ≈ 8.3. Horizontal force drops to a tenth in the air, and vertical force
             // is always 0.3 of the full value.
             force_on_head.force =  new Vector2(myjoyStick.x * Time.deltaTime * myjoyStick.z * speed, myjoyStick.y * Time.deltaTime * myjoyStick.z * speed*  0.3f);
        }
        else{
            force_on_head.force = new Vector2(myjoyStick.x * Time.deltaTime * myjoyStick.z * speed * 0.1f, myjoyStick.y * Time.deltaTime * myjoyStick.z * speed*  0.3f);
        }

        if(timer > 0){
            timer -= Time.deltaTime*10;
        }
        else{
            if(controller.Button2_down() && jump > 0 ){
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,300));
            // A cooldown of 11, drained at 10 per second, leaves about 1.1 s before the next jump.
            timer = 11;
            jump --;
            }
        }

        // Thrust fires only while 50 power per second can be drawn. SetPower refuses, with no
        // effect, when current plus pending power would fall to zero or below.
        if(controller.Button1_down()  && controller.SetPower(-50*Time.deltaTime, 0)){
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,10));
        }
        // Refills 10 power per second; power eases the amount in.
        controller.SetPower(10*Time.deltaTime, 0);
    }
}
