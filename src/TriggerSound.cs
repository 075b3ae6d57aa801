/*
 * Plays audioClip once through audioSource at the set volume the first time a Player-tagged
 * collider enters this trigger; fired then blocks any repeat.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClip;
    public float volume = 1f;
    private bool fired = false;

    private void OnTriggerEnter(Collider other)
    {

        if (fired == false)
        {
            if (other.CompareTag("Player"))
            {
                fired = true;
                audioSource.clip = audioClip;
                audioSource.volume = volume;
                audioSource.Play();
            }

        }
    }


    void Start()
    {
        
    }
}
