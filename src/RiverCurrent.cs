using UnityEngine;

// Desc: Program to create movement in the lake in the direction of the set waypoint

public class RiverCurrent : MonoBehaviour 
{
	// Boolean condition of the player downhill status
	bool flowing;

	// The direction the river is flowing towards
	public GameObject wayPoint;

	// Set the power of the river
	public float power = 1000f;

	// Set so that the river not infinetly gain movement
	public float maxSpeed = 10f;

	// Store the the vector of the way point for direction calculations
	// !This affects how this set up can be used to create multiple downhill elements in parallel
	Vector3 wayPos;

	// Store the players transform for calculation
	Transform playerTrans;

	// Apply power as a force to the players rigidbody
	Rigidbody rb;


	// On hitting the trigger, preset the variables to deteermine force direction
	void OnTriggerEnter (Collider other) 
	{
		if (other.gameObject.CompareTag ("Flowee")) 
		{
			flowing = true;

			if (rb == null) 
			{
				rb = other.gameObject.GetComponent <Rigidbody> ();
				playerTrans = other.gameObject.GetComponent <Transform> ();
			}
		}
	}

	void OnTriggerExit (Collider other) 
	{
		if (other.gameObject.CompareTag ("Flowee"))
		{
			flowing = false;
		}
	}

	void FixedUpdate ()
	{
		if (flowing)
		{
			// Find the current velocity of the player, normalize it, and apply the provided power to it.
			// Additional time.smoothDeltaTime is now applied to avoid motion blur
			rb.AddForce((wayPos - playerTrans.position).normalized * power * Time.smoothDeltaTime);

			// Check each frame if the player has surpassed the max speed, and then readjust it to the forced
			// speed in the direction of the set way point
			if (rb.velocity.magnitude > maxSpeed)
			{
				rb.velocity = rb.velocity.normalized * maxSpeed;
			}
		}
	}

	void Start ()
	{
		// Set the waypoint when scene starts, to be used later by the current mechanics
		wayPos = wayPoint.transform.position;

		// Turn the visibility of the waypoint off
		Renderer rend = wayPoint.GetComponent <Renderer> ();
		rend.enabled = false;
	}
}
