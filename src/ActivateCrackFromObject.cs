/*
 * Once at start, activates every object in firstPersonObjects if
 * LoadCrack.firstPersonModeMotel_active is already true; otherwise leaves them unchanged.
 */
using UnityEngine;

public class ActivateCrackFromObject : MonoBehaviour {

    public GameObject[] firstPersonObjects;

	// Use this for initialization
	void Start () {
        if (LoadCrack.firstPersonModeMotel_active == true)
        {
            Debug.Log("firstPersonActive");
            foreach (GameObject obj in firstPersonObjects)
            {
                obj.SetActive(true);
            }
        }
    
    }
}
