using UnityEngine;

public class CameraRail : MonoBehaviour 
{
	public Transform target;

	//Bool triggers for the axis we wish to follow, float to determine the spacing from the target
	public bool x, y, z;
	public float modifier;

	void Start ()
	{
		
	}

	void Update () 
	{
		//Check each axis checked and output the transformation.
		if(x)
		{
			Vector3 temp = transform.position;
			transform.position = new Vector3(target.transform.position.x + modifier, temp.y, temp.z);
		}

		if(y)
		{
			Vector3 temp = transform.position;
			transform.position = new Vector3(temp.x, target.transform.position.y + modifier, temp.z);
		}

		if(z)
		{
			Vector3 temp = transform.position;
			transform.position = new Vector3(temp.x, temp.y, target.transform.position.z + modifier);
		}

	}
}
