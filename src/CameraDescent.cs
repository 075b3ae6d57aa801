/*
 * Moves the camera along direction while facing player until its y reaches targetAltitude. It then
 * plays audioSource and keeps advancing toward the player until it collides with a Player-tagged
 * object. Translate works in local space, so after LookAt, direction is relative to the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraDescent : MonoBehaviour 
{
	public float speed;
	public float targetAltitude;
	public Vector3 direction = Vector3.down;
	public Transform player;
	bool isMoving = true;
	bool isWalking;
	public AudioSource audioSource;
    
    // Set isWalking == false to negate player movement
    void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			Debug.Log ("endgame");
			isWalking = false;
		}
	}

	void Update()
	{
		if (isMoving)
		{
			transform.LookAt(player);
			transform.Translate(direction * Time.deltaTime * speed);
			if (transform.position.y <= targetAltitude)
			{
				isMoving = false;
				audioSource.Play ();
				isWalking = true;
			}
		}

		if(isWalking)
		{
			transform.LookAt(player);
			transform.Translate(Vector3.forward * Time.deltaTime * speed);
		}
	}
}
