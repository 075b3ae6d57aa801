/*
 * Once at start, activates every object in fPCrackObjects if LoadCrack.firstPersonModeMotel_active
 * is already true; later changes to the flag are ignored.
 */
using UnityEngine;

public class ActiveObjectsByCrackCode : MonoBehaviour
{

    public GameObject[] fPCrackObjects;

    // Use this for initialization
    void Start()
    {
        if (LoadCrack.firstPersonModeMotel_active == true)
        {
            Debug.Log("firstPersonActive");
            foreach (GameObject obj in fPCrackObjects)
            {
                obj.SetActive(true);
            }
        }
    }
}
