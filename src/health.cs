/*
 * Holds current and maximum health and draws them as two bar widths. changeHealth only adds to a
 * pending amount. Update then moves part of that amount into current health each frame and clamps
 * the result to the maximum.
 */
using UnityEngine;

public class health : MonoBehaviour
{
    float health_num_max, health_num_curr, health_num_change;
    public GameObject background_gobj, cur_gobj;
    // Start is called before the first frame update
    void Start()
    {        
        health_num_max = 100;
        health_num_curr = health_num_max;
        
        update_state(health_num_max, health_num_curr);
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Mathf.Abs(health_num_change) != 0 || health_num_curr > health_num_max){
            health_num_curr += health_num_change * Time.deltaTime*2;
            // The pending amount decays by 2·dt each frame. With 10 pending at 60 fps, 0.33 is
            // added and 9.67 stays pending.
            health_num_change -=health_num_change *Time.deltaTime*2;
            if(health_num_curr > health_num_max){
                health_num_curr = health_num_max;
            }
            update_state(health_num_max,health_num_curr);
        }
    }
    void update_state(float health_max, float health_curr){
        cur_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(health_curr,19);
        // The frame is 2 units wider and 3 taller than a full fill, which leaves a border.
        background_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(health_max + 2,22);
    }

    public bool changeHealth(float changeMaxHealth , float changeCurrHealth){
        // Refused, with nothing changed, unless current plus pending plus this change stays above
        // zero.
        if(health_num_curr + changeCurrHealth + health_num_change > 0){
            health_num_change += changeMaxHealth < 0? changeCurrHealth : changeCurrHealth + changeMaxHealth +0.001f;
            health_num_max += changeMaxHealth;
            return true;
        }
        return false;
        
    }
    public float gethealth(){
        return health_num_curr;
    }
    public float gethealth_max(){
        return health_num_max;
    }
}
