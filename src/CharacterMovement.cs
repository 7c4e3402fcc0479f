/*
 * Moves its own object on the X/Z plane from the raw Horizontal and Vertical axes each frame,
 * keeps its height, and turns it toward the direction of travel.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
    public GameObject player;
    private float horizontalInput;
    private float verticalInput;

    public float walkSpeed;

    private Vector3 moveInput;
    private Vector3 moveVelocity;

    private Rigidbody myRigidbody;


    void Awake()
    {
        myRigidbody = GetComponent<Rigidbody>();
        // Overwrites any Inspector value, so the script always moves the object it sits on.
        player = gameObject;
    }

    void FixedUpdate()
    {
        myRigidbody.velocity = moveVelocity;
    }

    void Update()
    {
        horizontalInput = Input.GetAxisRaw("Horizontal");
        verticalInput = Input.GetAxisRaw("Vertical");

        // Axis values scale the step directly: with walkSpeed 5, a 0.02 s frame and Horizontal 1,
        // x grows by 0.1.
        player.transform.position = new Vector3(player.transform.position.x + horizontalInput * walkSpeed * Time.deltaTime, player.transform.position.y, player.transform.position.z + verticalInput * walkSpeed * Time.deltaTime);
        // The target is built from the position just set, so it lies one more step along the input
        // direction.
        player.transform.LookAt(new Vector3(player.transform.position.x + horizontalInput * walkSpeed * Time.deltaTime, player.transform.position.y, player.transform.position.z + verticalInput * walkSpeed * Time.deltaTime));
    }
}
