/*
 * Drops a set of objects the first time the player enters this trigger. Entry starts a timer, and
 * after delay seconds each target's Rigidbody switches to gravity-driven physics and its
 * AudioSource, if it has one, plays.
 */
using UnityEngine;

public class TriggerGravity : MonoBehaviour
{
    public GameObject[] targetsToFall;
    private bool triggered = false;
    public float delay = 0;
    private float timer = 0;
    private bool hasOccurred = false;

    void OnTriggerEnter(Collider other)
    {
        if (hasOccurred == false && other.gameObject.CompareTag("Player"))
        {
            triggered= true;
            // hasOccurred is never cleared, so later entries are ignored.
            hasOccurred = true;
        }
    }

    void ActivateFall()
    {
        // Clearing triggered stops Update from calling this again.
        triggered = false;
        foreach (GameObject target in targetsToFall)
        {
            Rigidbody rb = target.GetComponent<Rigidbody>();
            rb.useGravity = true;
            rb.isKinematic = false;
            if (target.GetComponent<AudioSource>() != null)
                target.GetComponent<AudioSource>().Play();
        }
    }
    void Update()
    {
        if (triggered == true)
        {
            timer = timer + Time.deltaTime;
            if (timer > delay)
            {
                ActivateFall();
            }
        }
    }
}
