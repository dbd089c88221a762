using UnityEngine;

/// <summary>
/// Places LaserDot along a ray through the Aim's position each frame.
/// </summary>
public class BuildingFind : MonoBehaviour
{
    public GameObject Aim, LaserDot;
    Vector3 AimPos, TargetPos;
    public Camera cam;
    float dist = 30.0F;

    // Start is called before the first frame update
    void Start()
    {
        // Aim position is captured once, so later moves of Aim are ignored.
        AimPos = Aim.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Ray laser = cam.ScreenPointToRay(AimPos);
        // The dot sits 30 units along the ray from the camera.
        TargetPos = laser.origin + laser.direction * dist;
        LaserDot.transform.position = TargetPos;

        Debug.DrawRay(laser.origin, laser.direction * dist, Color.yellow);
      
    }

}
