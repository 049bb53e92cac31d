/*
 * Handles the player's contact events: picking up the ball, dropping it when a red opponent hits,
 * knocking out opponents, and scoring at the blue end zone. Each trigger picks a coroutine from
 * the other collider's tag and from whether the ball is held. Holding is tracked by parenting the
 * ball under this transform, and Update reads that back from the child count. GLQPlayerMovement
 * reads isCarringBall and playerMovingBack to choose animations and to block input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GLQPlayerController : MonoBehaviour
{
    public bool isCarringBall;
    private GLQPlayerMovement playerMov;
    private CharacterAnimations characterAnimScript;
    private Vector3 ballPos;
    private CharacterController controller;

    public bool playerMovingBack;
    private bool collidingWithBall;
    private bool collidingWithoutBall;
    private Rigidbody rigidBody;
    public bool touchDown;
    private GLQGameManager gamemanager;
    private GameObject tempBall;
    public string myColorName;
    // Data to check if AI bot or not;
    private Data aiData;
    // Start is called before the first frame update
    void Start()
    {
        gamemanager = GameObject.Find("GameManager").GetComponent<GLQGameManager>();
        characterAnimScript = GetComponentInChildren<CharacterAnimations>();
        rigidBody = GetComponent<Rigidbody>();
        controller = GetComponent<CharacterController>();
        playerMov = FindObjectOfType<GLQPlayerMovement>();
        // Local offset at which a picked-up ball rides on the player.
        ballPos = new Vector3(0, 1.25f, 1.25f);
        myColorName = "Blue";
    }

    // Update is called once per frame
    void Update()
    {
        // Carrying is read from the hierarchy every frame. More than 3 children means a ball is
        // parented here. This overwrites the flag set in PlayerCollidingBall.
        if (transform.childCount > 3)
        {
            isCarringBall = true;
        }
        else
        {
            isCarringBall = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Welcoming the score of the first team;
        if (other.tag == "BlueEnd" && isCarringBall == true && touchDown == false)
        {
            var winCam = WinCamera.instance;

            winCam.transform.position = transform.position + winCam.winoffset;
            winCam.transform.LookAt(transform.position);

            // A higher depth makes this camera render after cameras with a lower depth, so its
            // view is drawn on top of theirs.
            winCam.GetComponent<Camera>().depth = 2;

            Time.timeScale = .5f;
            StartCoroutine(FindObjectOfType<GLQGameManager>().Reset());
            FindObjectOfType<GLQGameManager>().teamAScore++;
            touchDown = true;
        }

        // Colliding with another ball;
        if (other.tag == "Ball" && isCarringBall == false)
        {
            StartCoroutine(PlayerCollidingBall(other));
        }

        // Colliding with another player
        if (other.tag == "RedOpponent" && isCarringBall == true)
        {
            StartCoroutine(PlayerCollidingWithBall());
        }
        else if (other.tag == "RedOpponent" && isCarringBall == false)
        {
            StartCoroutine(PlayerCollidingWithOutBall(other));
        }

    }

    IEnumerator PlayerCollidingBall(Collider other)
    {
        isCarringBall = true;

        // Parenting the ball raises the child count that Update uses to keep isCarringBall true.
        // Turning off the ball's collider and physics makes it follow the player rigidly.
        other.transform.parent = this.transform;
        other.transform.localPosition = ballPos;

        other.GetComponent<CapsuleCollider>().enabled = false;
        other.GetComponent<Rigidbody>().isKinematic = true;

        characterAnimScript.currentState = CharacterAnimations.AnimationState.WithBallRunning;
        tempBall = other.gameObject;
        yield return new WaitForSeconds(.1f);
    }

    IEnumerator PlayerCollidingWithBall()
    {
        // The sphere trigger stays off during the knockback, so new contacts cannot start a second
        // collision routine.
        GetComponent<SphereCollider>().enabled = false;
        isCarringBall = false;
        collidingWithBall = true;
        // playerMovingBack blocks joystick movement in GLQPlayerMovement until the 0.45 s
        // knockback ends.
        playerMovingBack = true;
        // This takes the first object tagged Ball, which need not be the one parented here, and
        // hands it back to physics.
        GameObject tempBall = GameObject.FindGameObjectWithTag("Ball");
        tempBall.GetComponent<Rigidbody>().isKinematic = false;
        tempBall.GetComponent<CapsuleCollider>().enabled = true;
        tempBall.transform.parent = null;
        rigidBody.isKinematic = false;
        rigidBody.freezeRotation = true;
        // The impulse is 10 straight back against the player's facing; rotation is frozen so the
        // push does not spin the body.
        rigidBody.AddForce(-transform.forward * 10, ForceMode.Impulse);
        yield return new WaitForSeconds(.45f);
        rigidBody.isKinematic = true;
        rigidBody.freezeRotation = false;
        GetComponent<SphereCollider>().enabled = true;
        collidingWithBall = false;
        playerMovingBack = false;


    }

    IEnumerator PlayerCollidingWithOutBall(Collider other)
    {
        other.attachedRigidbody.isKinematic = false;
        collidingWithoutBall = true;
        // If other has no Data component, aiData keeps whatever it held from an earlier collision.
        if (other.GetComponent<Data>())
        {
            aiData = other.GetComponent<Data>();
        }

        // Both branches strip the opponent's AI script and colliders, launch it, destroy it after
        // 2 s and ask for a replacement 2 s later. Only this branch also frees the tagged ball.
        if (aiData.isCarringBall)
        {
            Destroy(other.GetComponent<AICollisionController>());
            Destroy(other.GetComponent<CapsuleCollider>());
            Destroy(other.GetComponent<SphereCollider>());

            // Searching for the ball ;
            GameObject ball = GameObject.FindGameObjectWithTag("Ball");
            ball.GetComponent<Rigidbody>().isKinematic = false;
            ball.GetComponent<CapsuleCollider>().enabled = true;
            ball.transform.parent = null;
            // A one-off impulse of 7.5 along (1, 1, 0), whatever the frame time.
            other.attachedRigidbody.AddForce(new Vector3(1, 1, 0) * 7.5f, ForceMode.Impulse);
            // With two or fewer children, no child ball is searched for.
            if (other.transform.childCount <= 2)
            {
                Destroy(other.gameObject, 2);
            }
            else
            {
   
                // Finds the child ball by its instantiated name and detaches it, so it outlives
                // the opponent's delayed destruction.
                Transform hitBall = other.transform.Find("Ball(Clone)");

                if (hitBall != null)
                {
                    hitBall.transform.parent = null;
                    hitBall.GetComponent<Rigidbody>().isKinematic = false;
                    hitBall.GetComponent<CapsuleCollider>().enabled = false;
                }

                Destroy(other.gameObject, 2);

                if (hitBall != null)
                {
                    // The collider is turned back on in the same call, right after the destruction
                    // is scheduled.
                    hitBall.GetComponent<CapsuleCollider>().enabled = true;
                }
            }

            StartCoroutine(CreatePlayerB());
        }
        else
        {
            Destroy(other.GetComponent<AICollisionController>());
            Destroy(other.GetComponent<CapsuleCollider>());
            Destroy(other.GetComponent<SphereCollider>());
            other.attachedRigidbody.AddForce(new Vector3(1, 1, 0) * 7.5f, ForceMode.Impulse);

            Transform hitBall = other.transform.Find("Ball(Clone)");
            if (hitBall != null)
            {
                hitBall.transform.parent = null;
                hitBall.GetComponent<Rigidbody>().isKinematic = false;
                hitBall.GetComponent<CapsuleCollider>().enabled = false;
            }
            Destroy(other.gameObject, 2);
            if (hitBall != null)
            {
                hitBall.GetComponent<CapsuleCollider>().enabled = true;
            }
            
            StartCoroutine(CreatePlayerB());
        }

        yield return new WaitForSeconds(.20f);
        collidingWithoutBall = false;
    }

    /// <summary>
    /// Waits 2 scaled seconds, the same delay as the knocked-out opponent's destruction, then
    /// spawns a new team B player.
    /// </summary>
    IEnumerator CreatePlayerB()
    {
        yield return new WaitForSeconds(2);
        gamemanager.CreatePlayerTeamB();
    }
}
