/*
 * Watches the static score that BallDestroying raises per block. When score exceeds
 * blocksTilScreen, it shows inputField and sharewareScreen, plays a sound and zeroes score; e.g.
 * with a value of 10 this happens on the 11th block.
 */
using UnityEngine;

public class FakeGameManager : MonoBehaviour 
{
	// Field Declarations
	public int blocksTilScreen;

	public  GameObject originalBall;
	Vector3 obPos;

	public  GameObject ballPrefab;

	public  GameObject inputField;
	public  GameObject sharewareScreen;

	float cycle = 1f;
	float timer; 
	public static int score;

	AudioSource audioSource;

	void Start () 
	{
		obPos = originalBall.transform.position;
		audioSource = gameObject.GetComponent<AudioSource>();
	}

	void Update () 
	{
		if (score > blocksTilScreen)
		{
			inputField.SetActive(true);
		sharewareScreen.SetActive(true);
			audioSource.Play();
		score = 0;
		}
	}
}
