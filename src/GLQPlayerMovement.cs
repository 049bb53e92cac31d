/*
 * Moves the player with an on-screen fixed joystick while mouse button 0 is held. It turns the
 * character to face the stick direction and moves it through the CharacterController. Each late
 * frame it also fixes the height, then sets the running or idle animation and the speed bubble
 * from the controller script's ball and knockback flags.
 */
using UnityEngine;

public class GLQPlayerMovement : MonoBehaviour
{
    public static GLQPlayerMovement instance;

    public float speed = 6.0f;
    [HideInInspector]
    public CharacterController controller;
    [HideInInspector]
    public Rigidbody rigidBody;
    public float maxSpeed = 0.001f;
    Vector3 moveDirection = Vector3.zero;
    private GLQPlayerController playerConScript;
    private CharacterAnimations charAnimScript;

    public ParticleSystem speedBubble;

    public Joystick joystick;

    public Rigidbody rb;

    private static GameObject joystickObject;

    private Transform parent;

    // Start is called before the first frame update
    private void Awake()
    {
        instance = this;

        // Both objects are found by their scene names; the joystick reference is static, so every
        // instance shares it.
        parent = GameObject.Find("Canvas").transform;
        joystickObject = GameObject.Find("Fixed Joystick");

    }

    void Start()
    {
        playerConScript = GetComponent<GLQPlayerController>();
        charAnimScript = GetComponentInChildren<CharacterAnimations>();
        controller = GetComponent<CharacterController>();
        rigidBody = GetComponent<Rigidbody>();

        charAnimScript.currentState = CharacterAnimations.AnimationState.Idle2;

    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Because 1.55 is itself nonzero, this check passes every frame and holds the player at a
        // height of 1.55.
        if (transform.position.y != 0)
        {
            transform.position = new Vector3(transform.position.x, 1.55f, transform.position.z);
        }

        if (Input.GetMouseButton(0) && !playerConScript.playerMovingBack)
        {
            float angle;

            // For upward input the angle is measured from (-1, 0); for downward input it is
            // measured from (1, 0) and 180 is added, giving one continuous range. Examples: left
            // (-1, 0) gives 0, up (0, 1) gives 90, right (1, 0) gives 180, down (0, -1) gives 270.
            if (joystickObject.GetComponent<FixedJoystick>().Vertical >= 0)
            {
                angle = Vector2.Angle(new Vector2(joystickObject.GetComponent<FixedJoystick>().Horizontal, joystickObject.GetComponent<FixedJoystick>().Vertical), new Vector2(-1, 0));
            }
            else
            {
                angle = Vector2.Angle(new Vector2(joystickObject.GetComponent<FixedJoystick>().Horizontal, joystickObject.GetComponent<FixedJoystick>().Vertical), new Vector2(1, 0)) + 180;
            }

            transform.rotation = Quaternion.Euler(0, angle, 0);
            // Moves along the new facing at speed units per second, whatever the frame rate.
            controller.Move(transform.forward * speed * Time.deltaTime);

            if (playerConScript.isCarringBall == true)
            {
                speedBubble.gameObject.SetActive(true);
                charAnimScript.currentState = CharacterAnimations.AnimationState.WithBallRunning;
            }
            else
            {
                charAnimScript.currentState = CharacterAnimations.AnimationState.WithoutBallRunning;
                speedBubble.gameObject.SetActive(true);
            }
        }
        else
        {
            // With no input, a player holding the ball still shows the running-with-ball animation
            // and the speed bubble.
            if (playerConScript.isCarringBall == true)
            {
                charAnimScript.currentState = CharacterAnimations.AnimationState.WithBallRunning;
                speedBubble.gameObject.SetActive(true);
            }
            else
            {
                charAnimScript.currentState = CharacterAnimations.AnimationState.Idle1;
                speedBubble.gameObject.SetActive(false);
            }
        }
    }
}
