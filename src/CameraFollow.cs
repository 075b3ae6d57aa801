using UnityEngine;

// Desc: Program allows the camera to look at the player at all times. Assign the target to the player 

public class CameraFollow : MonoBehaviour 
{	
	// Players transform that is set to look at the player at all times
	public GameObject target;

	void Start () 
	{
		
	}

	void Update () 
	{
		transform.LookAt (target.transform);
	}
}
