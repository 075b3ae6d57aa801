/*
 * Swaps RenderSettings.fogDensity between two values: fogDensityUnderWater while the camera is
 * below waterUnderside, and the density captured at Start while it is above. currentDensity caches
 * the last value, so each write happens once per crossing.
 */
using UnityEngine;

public class IncreaseFogOverTime : MonoBehaviour 
{
	// Field Declarations
	float currentDensity;
	float startingDensity;

	public Transform camera;
	public Transform waterUnderside;

	public float fogDensityUnderWater = .02f;


	float timer; 

	void Start () 
	{
		startingDensity = RenderSettings.fogDensity;
	}

	void Update () 
	{
		if (camera.position.y < waterUnderside.position.y && currentDensity != fogDensityUnderWater )
		{
			currentDensity = fogDensityUnderWater;
			RenderSettings.fogDensity = fogDensityUnderWater;
		}
		if (camera.position.y > waterUnderside.position.y && currentDensity != startingDensity )
		{
			currentDensity = startingDensity;
			RenderSettings.fogDensity = startingDensity;
		}
	}
}
