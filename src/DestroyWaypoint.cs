using UnityEngine;

// Desc: Program to destroy the waypoint element of the water once the player gets to the target area

public class DestroyWaypoint : MonoBehaviour 
{

	// Search to find the player using the tag system. If there is a higher level parent with the same
	// tag this may cause unintended bugs to the collision function that waits for the player. If we
	// decide to implement more than one tag for the flow area this will need to be expanded.
	void OnTriggerEnter(Collider other) 
	{
		if (other.CompareTag ("Flowee"))
		{
			// Destroy the parent so the waypoint itself does not disapear, instead the whole container
			// will high_velocity jump into the lake
			Destroy (gameObject.transform.parent.gameObject);
		}
	}

}
