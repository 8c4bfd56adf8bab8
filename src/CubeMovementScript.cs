/*
 * Pushes a 3D rigidbody with W, A, S and D, and puts it back at the start when it falls too far.
 * The force is scaled by frame time, so the push per second stays the same at any frame rate.
 */
using UnityEngine;

public class CubeMovementScript : MonoBehaviour
{
    private Rigidbody rb;
    private Vector3 initialPosition;
    public float movementForce = 1000f;
    private float initialHeight = 0.5f;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        initialPosition = new Vector3(0f, initialHeight, 0f);
    }

    void Update()
    {
        Vector3 force = Vector3.zero;

        if (Input.GetKey(KeyCode.W))
        {
            force += new Vector3(0, 0, movementForce);
        }

        if (Input.GetKey(KeyCode.S))
        {
            force += new Vector3(0, 0, -movementForce);
        }

        if (Input.GetKey(KeyCode.A))
        {
            force += new Vector3(-movementForce, 0, 0);
        }

        if (Input.GetKey(KeyCode.D))
        {
            force += new Vector3(movementForce, 0, 0);
        }

        rb.AddForce(force * Time.deltaTime);

        // Check if the Y position is under -100 and reset the cube if needed.
        if (transform.position.y <= -100f)
        {
            // At a height of -100 or below, the cube returns to (0, 0.5, 0) and its velocity is
            // cleared.
            transform.position = initialPosition;
            rb.velocity = Vector3.zero; // Stop any residual velocity
        }
    }
}
