/*
 * Turns touch, a held mouse button or WASD into the movement vector input: x and y give direction,
 * z gives strength. Each frame Update takes the first pointer inside the lower-left region, moves
 * this handle there and turns the parent toward it. With no such pointer it reads the keys and
 * parks the handle beside the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyjoyStick : MonoBehaviour
{
    private float width,height;
    /// <summary>
    /// x and y form a unit vector from a pointer, or up to (±1,±1) from keys. z runs from 0 to
    /// about 10 either way.
    /// </summary>
    public Vector3 input = new Vector3(0,0,0);
    bool noTouch;
    Transform parent;
    void Start() {
          parent = transform.parent;
    }

    void Update()
    {
        width = Screen.width * 0.5f;
        height = Screen.height * 0.6f;
        noTouch = true;
        foreach (Vector2 location in Return_curr_locations())
        {
            if(location.x < width && location.y < height && location.x > 0 && location.y > 0){
                Vector2 temp = Camera.main.ScreenToWorldPoint(location);
                transform.position = temp;
                temp = temp - (Vector2)parent.position;
                // The distance is capped at 1.16, multiplied by 4 and raised to 1.5. A distance of
                // 0.5 gives 2^1.5 ≈ 2.83, and the cap gives about 10, the same value the keys use.
                input.z = Mathf.Pow(Mathf.Min(1.16f ,temp.magnitude)*2.0f*2.0f,1.5f);
                temp = temp.normalized;
                moveToward(temp);
                input.x = temp.x;
                input.y = temp.y; 
                noTouch = false;
                break;
            }
        }
        if(noTouch){
            input.x = 0;
            input.y = 0;
            input.z = 0;
            if(Input.GetKey(KeyCode.W)){
                input.y += 1;
                input.z = 10;
            }
            if(Input.GetKey(KeyCode.S)){
                input.y -= 1;
                input.z = 10;
            }
            if(Input.GetKey(KeyCode.A)){
                input.x -= 1;
                input.z = 10;
            }
            if(Input.GetKey(KeyCode.D)){
                input.x += 1;
                input.z = 10;
            }
            transform.position = (Vector2)parent.position + new Vector2(input.x,input.y);


        }
    }
    void moveToward(in Vector2 touchPosition) {
        // Atan2(x, y) measures the angle clockwise from +y. A direction of (1,0) gives 90°, so the
        // parent is rotated to -90° and faces right.
        float angle = Mathf.Atan2(touchPosition.x, touchPosition.y);
        parent.localEulerAngles = new Vector3(0, 0, -angle*180 / Mathf.PI);

    }

    IEnumerable<Vector2> Return_curr_locations() {
        for (var i = 0; i < Input.touchCount; i++) {
            yield return Input.GetTouch(i).position;
        }
        if (Input.GetMouseButton(0)) {
            yield return Input.mousePosition;
        }
    }
}
