/*
 * Drives the player each frame from keyboard and mouse input. A and D shift the transform
 * sideways, Space jumps with a Rigidbody force while grounded, keys 1–4 pick a PhysicsState that
 * is passed to UI_Manager, and a left click applies that state to the clicked object's
 * Obj_Properties. Only the trigger callbacks set the grounded flag, and Update reads it to choose
 * full or reduced speed and to allow jumping.
 */
using UnityEngine;

public class Char_Movement : MonoBehaviour
{
    public Rigidbody rb;

    /// <summary>
    /// Set by keys 1–4. UI_Manager reads it to pick the HUD image, and every click applies it to
    /// the clicked object.
    /// </summary>
    public PhysicsState state;

    /// <summary>
    /// Written only by OnTriggerStay and OnTriggerExit for colliders on layers 8 or 9.
    /// </summary>
    public bool isGrounded;
    public float setSpeed = 10f;
    public float currentSpeed;
    public float jspeed = 250f;

    private UI_Manager uiManager;

    public LayerMask mask = ~0;
    
    // Start is called before the first frame update
    void Start()
    {
        currentSpeed = setSpeed;

        // An object tagged UIManager that carries UI_Manager must exist, because the state keys in
        // Update call through uiManager.
        GameObject UIObj = GameObject.FindWithTag("UIManager");

        if (UIObj != null)
        {
            uiManager = UIObj.GetComponent<UI_Manager>();
        }
        else
        {
            Debug.LogError("unable to find UIManager object, make sure it is named properly");
        }

        // Replaces any Rigidbody assigned in the inspector with the one on this GameObject.
        rb = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Stay, rather than Enter, sets the flag again on every physics step of contact. If one of two
    /// overlapping ground colliders exits, the flag is cleared only until the next step with the
    /// other one.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.layer == 8 || other.gameObject.layer == 9)
        {
            isGrounded = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 8 || other.gameObject.layer == 9)
        {
            isGrounded = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // For example, with setSpeed 10 the player moves 10 units per second on the ground and 6
        // in the air.
        if (isGrounded)
        {
            currentSpeed = setSpeed;
    }
        else if(isGrounded == false)
        {
            currentSpeed = setSpeed * 0.6f;
        }
        // The else-if gives A priority when A and D are both held.
        if (Input.GetKey("a"))
        {
            Vector3 moveLeft = new Vector3(-currentSpeed, 0, 0);

            // Moves the transform directly rather than setting Rigidbody velocity. Scaling by
            // deltaTime makes currentSpeed a rate in units per second.
            transform.position += moveLeft * Time.deltaTime;

            this.gameObject.GetComponentInChildren<SpriteRenderer>().flipX = true;
        }
        else if(Input.GetKey("d"))
        {
            Vector3 moveRight = new Vector3(currentSpeed, 0, 0);

            transform.position += moveRight * Time.deltaTime;

            this.gameObject.GetComponentInChildren<SpriteRenderer>().flipX = false;
        }

        // GetKeyDown is true for a single frame, so each press adds the force once.
        if(Input.GetKeyDown("space") && isGrounded)
        {
            Vector3 jump = new Vector3(0, jspeed, 0);

            rb.AddForce(jump);
        }
        // The else-if chain applies at most one state change per frame.
        if(Input.GetKeyDown("1"))
        {
            state = PhysicsState.SOL;
            uiManager.OnChangeUIState(this);
        }
        else if(Input.GetKeyDown("2"))
        {
            state = PhysicsState.LIQ;
            uiManager.OnChangeUIState(this);
        }
        else if(Input.GetKeyDown("3"))
        {
            state = PhysicsState.GAS;
            uiManager.OnChangeUIState(this);
        }
        else if(Input.GetKeyDown("4"))
        {
            state = PhysicsState.PLA;
            uiManager.OnChangeUIState(this);
        }

        if(Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            // The ray has no distance or layer limit, so the first collider of any kind under the
            // cursor decides the result. If that collider has no Obj_Properties, the click does
            // nothing.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray, out hit))
            {
                if(hit.collider != null)
                {
                    Obj_Properties obj = hit.collider.GetComponent<Obj_Properties>();

                    if(obj != null)
                    {
                        obj.ChangeState(state);
                    }
                }
            }
        }

        if(Input.GetKeyDown("b"))
        {
            // Reloads the current scene by its name, which resets the level.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
