/*
 * Swaps between two cameras: triggerCam while a Player-tagged collider is inside the trigger,
 * treeCam otherwise. Start hides the trigger's renderer and, on a return visit flagged by
 * LoadCrack, turns treeCam on and triggerCam off.
 */
using UnityEngine;

public class MotelCameraTrigger : MonoBehaviour
{
    // set the trigger & active cams in inspector
    public GameObject treeCam;
    public GameObject triggerCam;

    void OnTriggerEnter(Collider o)
    {
        if (o.gameObject.tag == "Player")
        {
            triggerCam.SetActive(true);
            treeCam.SetActive(false);
        }
    }

    void OnTriggerExit(Collider o)
    {
        if (o.gameObject.tag == "Player")
        {
            triggerCam.SetActive(false);
            treeCam.SetActive(true);
        }
    }

    void Start()
    {
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = false;

        if (LoadCrack.koblihaEntered == true || LoadCrack.stenbergEntered == true)
        {
            triggerCam.SetActive(false);
            treeCam.SetActive(true);
        }
    }
}
