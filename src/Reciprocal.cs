/*
 * Counts down from 30 once per second into time_UI, replaces the number with "time\nup" at zero
 * and stops repeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reciprocal : MonoBehaviour
{
    public Text time_UI;
    private int time_int = 30;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("timer", 1.0f, 1.0f);

    }

    void timer()
    {
        time_int -= 1;
        time_UI.text = time_int + "";
        if (time_int == 0)
        {
            time_UI.text = "time\nup";
            CancelInvoke("timer");
        }
    }
}
