/*
 * Swaps the sprite on the BuildingName image as colliders enter and leave. A collider tagged
 * Hospital, Chen, T01 or Admin shows that building's sprite, and leaving restores the
 * BeijingCampus sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectDetect : MonoBehaviour
{

    public GameObject BuildingName;
    public Sprite BeijingCampus, Build_Hospital, Build_Chen, Build_T01, Build_Admin;
    Image myImageComponent;

    // Use this for initialization
    void Start()
    {
        myImageComponent = BuildingName.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Any other tag leaves the current sprite unchanged.
        switch (other.tag)
        {
            case "Hospital":
                myImageComponent.sprite = Build_Hospital;
                break;
            case "Chen":
                myImageComponent.sprite = Build_Chen;
                break;
            case "T01":
                myImageComponent.sprite = Build_T01;
                break;
            case "Admin":
                myImageComponent.sprite = Build_Admin;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// This runs for every exiting collider, tagged or not, so leaving an untagged object also
    /// resets the image.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        myImageComponent.sprite = BeijingCampus;
    }
}
