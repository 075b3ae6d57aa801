/*
 * Plays the object's AudioSource while forward input exceeds 0.1 and its height lies strictly
 * between lowerLimit and upperLimit. It stops the sound as soon as either condition fails.
 */
using UnityEngine;

public class WadingSounds : MonoBehaviour
{
    private AudioSource audioSource;
    public float upperLimit;
    public float lowerLimit;

    void Start()
    {
        audioSource = this.gameObject.GetComponent<AudioSource>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetAxis("Vertical") > 0.1f)
        {
            if (this.transform.position.y < upperLimit)
            {
                if (this.transform.position.y > lowerLimit)
                {
                    if(!audioSource.isPlaying)
                    {
                        audioSource.Play();
                    }
                }
            }
        }
        // The stop checks run after the start check each frame. An input of exactly 0.1, or a
        // height exactly at a limit, neither starts nor stops the sound.
        if (audioSource.isPlaying == true)
        {
            if (Input.GetAxis("Vertical") < 0.1f)
            {
                audioSource.Stop();
            }

            if (this.transform.position.y < lowerLimit || this.transform.position.y > upperLimit)
            {

                audioSource.Stop();
            }
        }

    }
}
