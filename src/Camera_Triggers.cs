/*
 * Hides its own renderer at start and keeps every object in objectsToActivate active only while a
 * Player-tagged collider is inside the trigger.
 */
using UnityEngine;

public class Camera_Triggers : MonoBehaviour 
{
	public GameObject[] objectsToActivate;
	
	void OnTriggerEnter(Collider o)
	{
		if (o.gameObject.tag == "Player")
		{
			foreach(GameObject obj in objectsToActivate)
			{
				obj.SetActive(true);
			}
		}
	}

    void OnTriggerExit(Collider o)
    {
        if (o.gameObject.tag == "Player")
        {
            foreach (GameObject obj in objectsToActivate)
            {
                obj.SetActive(false);
            }
        }
    }

    void Start()
	{
		Renderer rend = GetComponent<Renderer>();
		rend.enabled = false;
	}

}
