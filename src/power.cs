/*
 * Tracks current and maximum power and sizes the bar's fill and frame. Start finds them as the
 * children pow and backGround_p. changePower queues a change that Update eases into current power
 * over several frames, never above the maximum.
 */
using UnityEngine;

public class power : MonoBehaviour
{
    float power_num_max, power_num_curr, power_num_change;
    RectTransform background_obj, cur_obj;
    // Start is called before the first frame update
    void Start()
    {
        background_obj = transform.Find("backGround_p").GetComponent<RectTransform>();
        cur_obj = transform.Find("pow").GetComponent<RectTransform>();
        
        power_num_max = 100;
        power_num_curr = power_num_max;
        update_state(power_num_max, power_num_curr);
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Mathf.Abs(power_num_change) != 0 || power_num_curr > power_num_max){
            
            power_num_curr += power_num_change * Time.deltaTime*2;
            power_num_change -= power_num_change * Time.deltaTime*2;
            if(power_num_curr > power_num_max){
                power_num_curr = power_num_max;
            }
            update_state(power_num_max, power_num_curr);
        }
    }
    void update_state(float power_max, float power_curr){
        cur_obj.sizeDelta = new Vector2(power_curr,19);
        background_obj.sizeDelta = new Vector2(power_max+2,22);
    }
    
    public bool changePower(float changeMaxPower,float changeCurrPower){
        if( power_num_curr + changeCurrPower + power_num_change > 0){
            // A lowered maximum queues only the current change. A raised one also adds the rise
            // plus 0.001 to current power, so a full bar stays full. Because Update clamps current
            // power, lowering the maximum pulls it down.
            power_num_change += changeMaxPower < 0? changeCurrPower : changeCurrPower + changeMaxPower + 0.001f;
            power_num_max += changeMaxPower;

            return true;
        }
        // No change is applied if current plus pending plus this change would not stay above zero.
        return false;
    }
    public float getPower(){
        return power_num_curr;
    }
    public float getPower_max(){
        return power_num_max;
    }
}
