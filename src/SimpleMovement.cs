/*
 * Moves its object each frame along direction, in local space, at speed units per second while
 * isMoving is set.
 */
using UnityEngine;

public class SimpleMovement : MonoBehaviour
{
    public float speed;
    public Vector3 direction = Vector3.up;
    public bool isMoving = true;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(isMoving == true){
        transform.Translate(direction * Time.deltaTime * speed);
        }
    }
}
