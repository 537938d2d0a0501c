/*
 * Gives player scripts one access point to the UI. Start finds the bars, joystick handle and
 * buttons under Canvas by fixed child names, so every other method relies on Start having run and
 * on those names existing.
 */
using UnityEngine;

public class controller : MonoBehaviour
{
    power p;
    health h;
    MyjoyStick joyStick;
    bool p_state;
    button b1,b2;
    Transform background;
    float width;
    // Start is called before the first frame update
    void Start()
    {
        p_state = true;
        Application.targetFrameRate = 60;
        p = GameObject.Find("Canvas").transform.Find("p").GetComponent<power>();
        h = GameObject.Find("Canvas").transform.Find("h").GetComponent<health>();
        joyStick = GameObject.Find("Canvas").transform.Find("joystick").Find("background").Find("handle").GetComponent<MyjoyStick>();
        b1 = GameObject.Find("Canvas").transform.Find("button1").GetComponent<button>();
        b2 = GameObject.Find("Canvas").transform.Find("button2").GetComponent<button>();

         // Dead zone: a fifth of the world x at the screen's right edge. The view scrolls only
         // when the head is farther than this.
         width = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width,0)).x * 0.2f;
         background = transform.Find("background");
    }

    /// <summary>
    /// The arguments are swapped into changeHealth(max, curr). With max at 0, only current health
    /// changes.
    /// </summary>
    public bool SetHealth(float curr, float max = 0){
        return(h.changeHealth(max,curr));
    }

    public bool SetPower(float curr, float max = 0){
        return(p.changePower(max,curr));
    }

    /// <summary>
    /// Passes 0.001 as the current change so the call targets the maximum. A raised maximum also
    /// queues the same rise in current health.
    /// </summary>
    public bool SetHealth_max(float max){
        return(h.changeHealth(max,0.001f));
    }

    public bool SetPower_max(float max){
        return(p.changePower(max,0.001f));
    }

    public float GetHealth(){
        return(h.gethealth());
    }

    public float GetHealth_max(){
        return(h.gethealth_max());
    }

    public float GetPower(){
        return(p.getPower());
    }
    public Vector3 GetUserInput() {
        return(joyStick.input);
    }

    public bool GetState(){
        // The head counts as dead once health is at or below 0.001.
        p_state = h.gethealth()>0.001f;
        return(p_state);
    }

    public void SetDie(){
        background.position = new Vector3(15,3,10);
        transform.position = new Vector3(0,0,-10);
        
    }

    public  bool Button1_down(){
        return b1.onClick();
    }

    public  bool Button2_down(){
        return b2.onClick();
    }

    public void follow_Head(Vector3 headLocation){
        float move = 0;
        if(Mathf.Abs(transform.position.x - headLocation.x) > width){
            move = headLocation.x - transform.position.x;
        }
        // The step grows with the square of the gap: a gap of 5 at 60 fps moves 25/60 ≈ 0.42
        // units. The background child is pushed back by 0.3 of that, which gives a parallax.
        transform.Translate(Time.deltaTime*Mathf.Abs(move) * move, 0,0);
        background.Translate(-0.3f* Time.deltaTime * Mathf.Abs(move) * move, 0,0);
    }

}
