/*
 * Stores an object's physics state and applies it. Solid and liquid objects fall under Rigidbody
 * gravity. Gas and plasma objects have gravity off and are moved directly each frame, upward by
 * default or along an assigned Fan's direction. ChangeState, called when the player clicks,
 * updates gravity, layer, grounded trigger, fan and sprite together. Plasma entering a
 * Fusebox-tagged trigger powers it and destroys itself. Fan.align sets the fan, and this class
 * clears it when the object is out of range or becomes solid or liquid.
 */
using UnityEngine;

public class Obj_Properties : MonoBehaviour
{
    private Rigidbody rigid;
    public PhysicsState currentState;
    public float airSpeed;

    public Fan currentFan;
    private bool isInGrate;

    private SpriteRenderer spriteRenderer;

    public GameObject groundedTrigger;

    public Sprite solidSprite;
    public Sprite liquidSprite;
    public Sprite gasSprite;
    public Sprite plasmaSprite;

    // Start is called before the first frame update
    void Start()
    {
        rigid = GetComponent<Rigidbody>();
        // Overwrites any inspector value with 5.
        airSpeed = 5.0f;
        isInGrate = false;
        currentFan = null;

        // Applies gravity for the inspector's starting state. The sprite is not set here, so the
        // initial look comes from the scene.
        ToggleGravity(currentState);

        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case PhysicsState.SOL:
                break;
            case PhysicsState.LIQ:
                break;
            case PhysicsState.GAS:

                // With a fan, the rate is fan speed times airSpeed. For example, a DOWN fan with
                // speed 2 gives (0,-2,0)×5, which is 10 units per second downward. Without a fan
                // the object rises at airSpeed.
                if (currentFan != null)
                {
                    Vector3 dir = currentFan.getDirection();
                    transform.position += dir * Time.deltaTime * airSpeed;
                }
                else
                {
                    transform.position += Vector3.up * Time.deltaTime * airSpeed;
                }

                break;
            case PhysicsState.PLA:

                if (currentFan != null)
                {
                    Vector3 dir = currentFan.getDirection();
                    transform.position += dir * Time.deltaTime * airSpeed;
                }
                else
                {
                    transform.position += Vector3.up * Time.deltaTime * airSpeed;
                }
                break;
        }

        // Checked every frame in any state. Once the object is farther than the fan's distance the
        // fan is dropped, and a gas or plasma object goes back to rising.
        if(currentFan != null)
        {
            if (currentFan.CheckInfluence(this) == false)
            {
                SetFan(null);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only plasma reacts, and the other collider needs the "Fusebox" tag and a Fusebox
        // component.
        if (other.tag == "Fusebox" && currentState == PhysicsState.PLA)
        {
            print("power up!");
            other.GetComponent<Fusebox>().ReceivedPlasma();
            // Destroying the object after delivery means each plasma object powers a fusebox only
            // once.
            Destroy(gameObject);
        }
    }

    public void SetFan(Fan fan)
    {
        currentFan = fan;
    }

    public Fan GetFan()
    {
        return currentFan;
    }

    public PhysicsState GetState()
    {
        return currentState;
    }

    public void ChangeState(PhysicsState newState)
    {
        // Re-selecting the current state returns early, leaving velocity, layer and sprite
        // unchanged.
        if(newState == currentState)
        {
            return;
        }
        //changing to another state

        ToggleGravity(newState);
        currentState = newState;

        // Only a solid object uses layer 8, one of the layers Char_Movement treats as ground, and
        // turns on groundedTrigger. Every other state uses layer 11.
        if (newState != PhysicsState.SOL)
        {
            groundedTrigger.SetActive(false);
            gameObject.layer = 11;
        }
        else if (newState == PhysicsState.SOL)
        {
            groundedTrigger.SetActive(true);
            gameObject.layer = 8;
        }

        // Becoming solid or liquid drops the fan; switching between gas and plasma keeps it.
        if (newState == PhysicsState.SOL || newState == PhysicsState.LIQ)
        {
            
            if (currentFan != null)
            {
                currentFan = null;
            }
        }

        // spriteRenderer is assigned in Start, so this step depends on Start having already run.
        switch(newState)
        {
        
        case PhysicsState.SOL:
                spriteRenderer.sprite = solidSprite;
            break;
        case PhysicsState.LIQ:
                spriteRenderer.sprite = liquidSprite;
            break;
        case PhysicsState.GAS:
                spriteRenderer.sprite = gasSprite;
            break;
        case PhysicsState.PLA:
                spriteRenderer.sprite = plasmaSprite;
            break;
        }
    }

    private void ToggleGravity(PhysicsState newState)
    {
        // Entering gas or plasma zeroes the velocity, so a falling object stops before it starts
        // drifting.
        if(newState == PhysicsState.SOL || newState == PhysicsState.LIQ)
        {
            rigid.useGravity = true;
        }
        else if (newState == PhysicsState.GAS || newState == PhysicsState.PLA)
        {
            rigid.velocity = Vector3.zero;
            rigid.useGravity = false;
        }
    }
}
