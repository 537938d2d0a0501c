/*
 * Reports a press when any touch or held-mouse point is within one world unit of this object, or
 * while its key is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class button : MonoBehaviour
{
    public KeyCode thekeyCode;
    public bool onClick(){
        Vector2 temp = transform.position ;
        foreach (Vector2 location in Return_curr_locations())
        {
            // The distance is in world units, not pixels.
            if((location - temp).magnitude < 1){
                return true;
            }
        }
        if(Input.GetKey (thekeyCode)){
            return true;
        }
        return false;
    }
    IEnumerable<Vector2> Return_curr_locations() {
        for (var i = 0; i < Input.touchCount; i++) {
            //diff between mouse and touch coordinate systems
            yield return Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
        }
        if (Input.GetMouseButton(0)) {
            yield return Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}
