/*
 * Moves a platform back and forth on x, but only on frames when moving() is called. It pauses at
 * each end and carries the object named testerHead along while touching the Default layer.
 */
using UnityEngine;

/// <summary>
/// Shuttles on x between start+30 and stop+30, advancing only while moving() is being called.
/// </summary>
public class 往复运动 : MonoBehaviour
{
    float t_speed;
    public float start, stop;
    float rest;
    Collider2D platformCollider;
    Transform tester;
    int timer;
    // Start is called before the first frame update
    
    void Start()
    {
        timer = 0;
        rest = 0;
        if(transform.position.x > stop + 29){
            // Starts at speed ±2, heading toward the far end. After the first bound the speed
            // becomes ±1, i.e. 2.5 units per second.
            t_speed = -2;
        }
        else{
            t_speed = 2;
        }
        platformCollider = GetComponent<Collider2D>();

        tester = GameObject.Find("testerHead").transform;
        
    }
    public void moving(){
        if(transform.position.x > stop + 30){
            t_speed = -1;
            transform.position = new Vector3(stop + 30 - 0.001f, -5,0);
            // A pause of 15, drained at 5 per second, gives about 3 seconds of calls at each end.
            rest = 15;
        }
        else{
            if(transform.position.x < start+30){
            t_speed = 1;
            transform.position = new Vector3(start + 30  + 0.001f ,-5,0);
            rest = 15;
            }
        }
        if(rest<0){
            if( platformCollider.IsTouchingLayers(LayerMask.GetMask("Default"))){
                // Keeps carrying the object for 5 calls after the last touch.
                timer = 5;
            }
            if(timer>0){
                tester.Translate(t_speed *2.5f* Time.deltaTime,0,0,Space.World);
                timer--;
            }

            transform.Translate(t_speed * 2.5f * Time.deltaTime,0,0,Space.World);
        }
        else{
            rest -= Time.deltaTime*5;
        }
    }
}
