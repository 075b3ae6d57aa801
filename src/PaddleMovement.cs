/*
 * Slides the paddle along x by the Horizontal axis times power each frame, keeping y and z at
 * their start values; e.g. axis 1 with power 0.1 moves 0.1 units per frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PaddleMovement : MonoBehaviour 
{
	// Field Declarations
	Rigidbody rb;
	Transform trans;
	Vector3 startingPos ;
	public float power = 0.1f;


	void Start () 
	{
		rb = gameObject.GetComponent<Rigidbody>();
		trans = gameObject.GetComponent<Transform>();
		startingPos = trans.position;
	}

	void Update () 
	{
		if(Input.GetAxis("Horizontal") != 0)
		{
			trans.position = new Vector3(trans.position.x + Input.GetAxis("Horizontal") * power, startingPos.y, startingPos.z);
		}
	}
}
