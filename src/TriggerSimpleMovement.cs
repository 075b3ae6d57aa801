/*
 * Starts SimpleMovement on each listed target delay seconds after a Player-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class TriggerSimpleMovement : MonoBehaviour
{
    public GameObject[] targetsToMove;
    private bool triggered = false;
    public float delay = 0;
    private float timer = 0;

    void OnTriggerEnter(Collider other)
    {
        // Nothing limits this to one entry, and timer is never reset. A later entry therefore
        // re-enables the targets on the very next frame.
        if (other.gameObject.CompareTag("Player"))
        {
            triggered= true;
        }
    }

    void ActivateMovement()
    {
        triggered = false;
        foreach (GameObject target in targetsToMove)
        {
            // Every target must carry a SimpleMovement component.
            SimpleMovement simpleMove = target.GetComponent<SimpleMovement>();
            simpleMove.isMoving = true;
        }
    }
    void Update()
    {
        if (triggered == true)
        {
            timer = timer + Time.deltaTime;
            if (timer > delay)
            {
                ActivateMovement();
            }
        }
    }
}
