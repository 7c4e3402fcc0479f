using UnityEngine;

public class PlayerController2 : MonoBehaviour
{
    //Change these values to alter walk speed and turn speed
    public float Movementspeed;
    public float MovementspeedMax;
    public float Lerpspeed = 0.5f;
    public float Rotationspeed;
    public float movementStart;
    private bool startedMoving;

    //Bool also for run out of stam speed
    private bool ranOutOfStamina;

    public GameObject Player;

    public UnityEngine.UI.Image staminaBar;

    public float staminaMax;
    public float currentStamina;

    public Rigidbody Rigid;
    public Vector3 Rotationcheck;
    public Vector3 destination;

    // Start is called before the first frame update
    void Start()
    {
        Rigid = GetComponent<Rigidbody>();
        destination = Rigid.position;

        currentStamina = staminaMax;
    }

    // Update is called once per frame
    void Update()
    {
        // Fill is current over max. For example, 15 of 30 stamina shows a half bar.
        staminaBar.fillAmount = currentStamina / staminaMax;

        //Keyboard input, if the player presses any of these buttons down the game will start moving the player relative to the GameObject it is attached too.
        if (Input.GetAxisRaw("Horizontal2") > 0 || Input.GetAxisRaw("Horizontal2") < 0 || Input.GetAxisRaw("Vertical2") > 0 || Input.GetAxisRaw("Vertical2") < 0)
        {
            // startedMoving clears whenever input stops, so each new move restarts at
            // movementStart and ramps up again.
            if (!startedMoving)
            {
                Movementspeed = movementStart;
                startedMoving = true;
            }
            Rigid.freezeRotation = false;

            //Is used to increase movementspeed over time, can be changed in the Inspecter
            if (Movementspeed < MovementspeedMax)
            {
                // With Lerpspeed 0.5, speed rises 0.5 per second. The last step can pass
                // MovementspeedMax by up to one frame's gain.
                Movementspeed += Lerpspeed * Time.deltaTime;
            }

            // The rigidbody is moved by setting its position directly, not through forces.
            Rigid.position = Rigid.position + Rigid.transform.forward * Time.deltaTime * Movementspeed;

            //Makes sure the player is facing the correct way
            Vector3 face = new Vector3(Input.GetAxis("Horizontal2"), 0, Input.GetAxis("Vertical2"));
            Rigid.rotation = Quaternion.LookRotation(face);

            // Rotation
            Rotationcheck = face;

            //If running does stam tick down
            if (currentStamina >= 0)
            {
                // Moving drains 3 stamina per second and standing drains 1. For example, 30
                // stamina lasts 10 seconds of movement.
                currentStamina = currentStamina - (Time.deltaTime * 3);
                ranOutOfStamina = true;
            }

            // Draining stops once stamina is below zero, so the halving runs once per depletion.
            // This includes stamina that ran out while standing. For example, a max speed of 6
            // becomes 3.
            if (currentStamina <= 0 && ranOutOfStamina)
            {
                movementStart = movementStart / 2;
                MovementspeedMax = MovementspeedMax / 2;
                Movementspeed = Movementspeed / 2;
                ranOutOfStamina = false;
            }

        }
        // With no input, speed drops to zero and rotation is frozen so the body does not spin
        // while idle.
        if (Input.GetAxisRaw("Horizontal2") == 0 && Input.GetAxisRaw("Vertical2") == 0)
        {
            Movementspeed = 0;
            Rigid.freezeRotation = true;
            startedMoving = false;
            if (currentStamina >= 0)
            {
                currentStamina = currentStamina - Time.deltaTime;
                ranOutOfStamina = true;
            }
        }
    }

    /// <summary>
    /// Stamina always refills to full. The speed limits double only when stamina is at or below
    /// zero, reversing the halving. Movementspeed itself picks up the new start value on the next
    /// move.
    /// </summary>
    public void Eat()
    {
        if (currentStamina <= 0)
        {
            movementStart = movementStart * 2;
            MovementspeedMax = MovementspeedMax * 2;
        }

        currentStamina = staminaMax;
    }
}
