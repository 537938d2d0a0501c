using UnityEngine;

public class triger : MonoBehaviour
{
    往复运动 platform1;
    往复运动 platform2;
    // Start is called before the first frame update
    void Start()
    {
        platform1 = GameObject.Find("gm-1").GetComponent<往复运动>();
        platform2 = GameObject.Find("gm-2").GetComponent<往复运动>();
    }
    
    /// <summary>
    /// Runs each physics step while something stays in the trigger. The platforms advance only then
    /// and stop when it is left.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other) {
        platform1.moving();
        platform2.moving();
    }
}
