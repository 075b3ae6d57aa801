/*
 * Empty component: Start and Update contain no code.
 */
using UnityEngine;

public class FadingTexture : MonoBehaviour 
{
	void Start () 
	{
	}

	void Update () 
	{
	}
}
