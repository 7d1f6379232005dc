/*
 * Slides the platform along x by moveSpeed each frame. A contact at either speed limit reverses
 * the direction, e.g. 0.1 becomes -0.1 and later back to 0.1. A speed strictly between the limits
 * is left unchanged.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public Vector3 TargetDirection;
    public float moveSpeed =0.1f;
    public float smoothing = 3f;
    public float minSpeed = -0.1f;
    public float maxSpeed = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {

        if(moveSpeed >= maxSpeed)
        {
            print("moveSpeed >= maxSpeed");
            moveSpeed = minSpeed; 
        }
        else if (moveSpeed <=minSpeed)
        {
            print("moveSpeed <= minSpeed");
            moveSpeed = maxSpeed;
        }

        if(collision.gameObject.tag == "Player")
        {
            print("Player");
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // When the player leaves, the platform takes one extra step in its current direction.
            transform.position += TargetDirection;
        }
    }
    // Update is called once per frame
    void Update()
    {
        Move(moveSpeed);
    }
    private void Move(float speed)
    {
        print("Move Function");
        print(speed);
        print(moveSpeed);
        // TargetDirection is rebuilt every frame from the current speed, so the exit step above
        // always uses the latest direction.
        TargetDirection = new Vector3(speed, 0f, 0f);
        transform.position += TargetDirection;

    }
}
