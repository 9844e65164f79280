/*
 * Moves the player in its own local frame from the configured keys at walkSpeed, or at sprintSpeed
 * while left shift is held without aiming. It also turns the player around the vertical axis from
 * horizontal mouse movement.
 */
using UnityEngine;

public class movement : MonoBehaviour
{
    public string verticalAxisName = "Vertical";
    public string horizontalAxisName = "Horizontal";
    public KeyCode crouchKey = KeyCode.LeftControl;
    public KeyCode jumpKey = KeyCode.Space;
    public KeyCode forwardKey = KeyCode.W;
    public KeyCode backKey = KeyCode.S;
    public KeyCode leftKey = KeyCode.A;
    public KeyCode rightKey = KeyCode.D;
    [Range(0, 10)]
    public float walkSpeed = .01f;
    [Range(0, 10)]
    public float sprintSpeed = .01f;
    float currentSpeed;
    // Start is called before the first frame update
    void Start()
    {
        currentSpeed = walkSpeed;
    }

    void Update()
    {
        //sprint
        if(Input.GetKey(KeyCode.LeftShift) && !Input.GetButton("Fire2"))
        {
            currentSpeed = sprintSpeed;
        }
        else
        {
            currentSpeed = walkSpeed;
        }
        //miscarea
        if (Input.GetKey(forwardKey))
        {
            // TransformDirection turns the local offset into world space so forward follows the
            // player's facing; multiplying by deltaTime makes the speed units per second.
            transform.position += transform.TransformDirection(0, 0, currentSpeed) * Time.deltaTime;
        }
        if (Input.GetKey(backKey))
        {
            transform.position += transform.TransformDirection(0, 0, -currentSpeed) * Time.deltaTime;
        }
        if (Input.GetKey(leftKey))
        {
            // Strafing uses 0.8 of the current speed, e.g. a speed of 5 gives 4 units per second
            // sideways.
            transform.position += transform.TransformDirection(-currentSpeed * .8f, 0, 0) * Time.deltaTime;
        }
        if (Input.GetKey(rightKey))
        {
            transform.position += transform.TransformDirection(currentSpeed * .8f, 0, 0) * Time.deltaTime;
        }

        //misca camera
        transform.Rotate(0, Input.GetAxis("Mouse X"), 0);
    }

}
