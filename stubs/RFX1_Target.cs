// Stand-in for the target script of the bought effects pack (whose shader-property enums are in
// src/): it steers the effect that carries it toward Target at a steady speed.
using UnityEngine;

public class RFX1_Target : MonoBehaviour
{
    public GameObject Target;
    public float Speed = 10;

    void Update()
    {
        if (Target == null)
        {
            return;
        }
        Vector3 toTarget = Target.transform.position - transform.position;
        float step = Speed * Time.deltaTime;
        transform.position = toTarget.magnitude <= step ? Target.transform.position : transform.position + toTarget.normalized * step;
    }
}
