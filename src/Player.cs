/*
 * Moves and jumps the player and opens the dog menus. FixedUpdate samples ground contact and
 * horizontal input; Update reads the keys: jump when grounded, E to call the dog, C to open the
 * command menu, Q to open the attribute menu near the dog. inMenu blocks movement and these keys;
 * CommandMenu and MenuScript clear it when they close.
 */
using UnityEngine;



public class Player : MonoBehaviour
{
    float runMaxSpeed = 7.5f;
    float speedAdditive = 1.6f;
    float speedDecriment = 1.2f;

    float jumpForce = 95;

    public GameObject Whistle;
    public GameObject DogAttributes;
    public AudioClip Whistle2;

    private Rigidbody2D rigi;

    /// <summary>
    /// Written in FixedUpdate and read in Update, so a jump uses the latest physics step's result.
    /// </summary>
    bool grounded = false;
    public Transform GroundCheck;
    float groundRadius = 0.2f;
    public LayerMask whatIsGround;
    public bool inMenu = false;
    /// <summary>
    /// QuestionMark of the last dog touched; null until then.
    /// </summary>
    GameObject questionMark;


    // Start is called before the first frame update
    void Start()
    {
        rigi = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        //Fits the character to the ground
        grounded = Physics2D.OverlapCircle(GroundCheck.position, groundRadius, whatIsGround);
        





        float horForce = 0;
        // Input is ignored while a menu is open, so the player only slows down.
        if(!inMenu)
            horForce = Input.GetAxis("Horizontal");



        //Makes it run up to runMaxSpeed
        float finalSpeed = rigi.velocity.x + horForce * speedAdditive;
  
        //Caps horizontal Velocity to runMaxSpeed
        if(finalSpeed > runMaxSpeed)
            finalSpeed = runMaxSpeed;
        else if(finalSpeed < -runMaxSpeed) 
            finalSpeed = -runMaxSpeed;
            

        // With full input from rest, 1.6 / 1.2 gives about 1.33; near the top the sum passes 7.5
        // and is capped, so 7.5 / 1.2 = 6.25 is the real top speed. Without input, speed shrinks
        // by 1.2 per step.
        rigi.velocity = new Vector2(finalSpeed / speedDecriment, rigi.velocity.y);
    }


    // Update is called once per frame
    void Update()
    {            
        // The dog's QuestionMark shows while the player touches it; Q is read here, as a trigger
        // callback misses presses on frames without a physics step.
        if(!inMenu && questionMark != null && questionMark.activeSelf && Input.GetKeyDown(KeyCode.Q))
        {
            inMenu = true;
            DogAttributes.GetComponent<MenuScript>().inUse = true;
            questionMark.SetActive(false);
        }

        if(!inMenu)
        {
            if(grounded)
            {

                // One fixed upward force of 95 per press, only when grounded.
                if((Input.GetKeyDown(KeyCode.UpArrow)||Input.GetKeyDown(KeyCode.Space)||Input.GetKeyDown(KeyCode.W)))
                {
                    rigi.AddForce(new Vector2(0,jumpForce));
                }
            }

            //Calls Dog
            if(Input.GetKeyDown(KeyCode.E))
            {
                GameObject whis;
                whis = Instantiate(Whistle,new Vector3(transform.position.x + 1.5f, transform.position.y + 0.5f, Whistle.transform.position.z),Quaternion.identity);

                whis.GetComponentInChildren<TextMesh>().text = "Follow();";

                //If its gonna be destroyed, always destroy the Players Child, so it can properly restart
                whis.transform.parent = transform;

                GameObject dog;
                dog = GameObject.FindGameObjectWithTag("Dog");
                dog.GetComponent<Dog>().follow = true;
                dog.GetComponent<Dog>().following = true;
                // ClearCommandTable also sets command false, so a running command sequence stops
                // and the dog follows.
                dog.GetComponent<Dog>().ClearCommandTable();
            }

            //Commander
            if(Input.GetKeyDown(KeyCode.C))
            {
                // Set before MoveWindow; CommandMenu clears it again when the window closes.
                inMenu = true;

                GameObject.FindGameObjectWithTag("Command").GetComponent<CommandMenu>().MoveWindow();
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Skipped while in a menu, so the mark stays hidden after Q.
        if(other.gameObject.tag == "Dog" && !inMenu)
        {
            questionMark = other.transform.Find("QuestionMark").gameObject;
            questionMark.SetActive(true);
        }  
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "Dog")
        {
            other.transform.Find("QuestionMark").gameObject.SetActive(false);
        }
    }

    public void CommandEnded()
    {
        GameObject whis;
        whis = Instantiate(Whistle,new Vector3(transform.position.x + 1.5f, transform.position.y + 0.5f, Whistle.transform.position.z),Quaternion.identity);
        // Stops the new whistle's AudioSource before playing Whistle2 once at full volume.
        whis.GetComponent<AudioSource>().Stop();
        whis.GetComponent<AudioSource>().PlayOneShot(Whistle2,1f);
        whis.GetComponentInChildren<TextMesh>().text = "Command();";
        whis.GetComponentInChildren<TextMesh>().fontSize = 18;

        whis.transform.parent = transform;
    }

}
