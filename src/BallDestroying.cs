using UnityEngine;
using UnityEngine.SceneManagement;

public class BallDestroying : MonoBehaviour 
{
	// Field Declarations
    public float jumpPower = 1f;

	AudioSource audioSource;

	// Different clips of the box destroyed to make the experience more rnd
	public AudioClip[] clips;

	// what clip do you want to choose in that array, with a random range boundary
	int clipChoice; 


   public GameObject ballPrefab;
   Rigidbody rb;
   Vector3 startingPos;



    void OnCollisionEnter(Collision o)
    {
        if (o.gameObject.CompareTag("Block"))
        {
        	Destroy(o.gameObject);

			audioSource.clip = clips[clipChoice];
			audioSource.Play();

            FakeGameManager.score ++;
            Debug.Log("score==" + FakeGameManager.score);

			clipChoice = Random.Range(0, clips.Length); 

        }
        if(o.gameObject.CompareTag("Paddle"))
        {
            AudioSource audioSource = o.gameObject.GetComponent<AudioSource>();
            audioSource.Play();
        }



    }

	void Start () 
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		rb = gameObject.GetComponent<Rigidbody>();
		startingPos = transform.position;
	}

	void Update () 
	{
		if (Input.GetAxis("Jump") != 0)
		{
			rb.AddForce(Vector3.up * jumpPower);

		}

		if(transform.position.y < startingPos.y - 1.02f)
		{
			Instantiate(ballPrefab, startingPos, Quaternion.identity);

			Destroy(this.gameObject);
		}
	}
}
