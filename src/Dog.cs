using UnityEngine;

/// <summary>
/// Either follows the player freely or, while command is set, plays back CommandTable one row at a
/// time.
/// </summary>
public class Dog : MonoBehaviour
{
    //Follows the player?
    public bool follow = false;
    /// <summary>
    /// follow is the whistle request; following is dropped while touching the player so the dog
    /// stops close by.
    /// </summary>
    public bool following = false;


    //Used to make the dog follow the command in order
    public int[,] CommandTable = new int[10,2];
    public bool command = false;

    //Command variables
    int commandCounter = 0;
    /// <summary>
    /// Each command step lasts commandLim Update frames, so durations depend on frame rate.
    /// </summary>
    int commandLim = 50;
    int currentCommand = 0;
    bool commandStarted = false;

    float commandLeapVerY = 700f;
    float commandLeapHorY = 450f;
    float leapSpeed = 1f;
    float walkSpeed = 0.3f;
    float runMaxSpeed = 8;
    float runSpeed = 0.55f;
    float speedAdditive = 1.6f;
    float speedDecriment = 1.2f;

    //Jump Variables, used when Following
    float jumpForce = 500;
    int jumpCounter = 100;
    int jumpLimit = 70;


    //Informs whether the dog will attack or not, used in collisions only.
    public bool bite = false;

    GameObject Player;
    Rigidbody2D rigi;

    // Start is called before the first frame update
    void Start()
    {
        rigi = GetComponent<Rigidbody2D>();
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    //This Update is only used for physical stuff
    void FixedUpdate()
    {

        //The Dog will only run off its own wild state if not in command!
        if(!command)
        {
            //Following Player
            if(follow&&following)
            {
                //Decides where to go
                float horForce = 0;
                // Always pushes toward the player, so at the same x the dog is pushed left.
                if(Player.transform.position.x > transform.position.x)
                {
                    horForce = runSpeed;
                }
                else
                {
                    horForce = -runSpeed;
                }


                //Makes it run up to runMaxSpeed
                float finalSpeed = rigi.velocity.x + horForce * speedAdditive;
                
                //Caps horizontal Velocity to runMaxSpeed
                if(finalSpeed > runMaxSpeed)
                    finalSpeed = runMaxSpeed;
                else if(finalSpeed < -runMaxSpeed)
                    finalSpeed = -runMaxSpeed;
                    
                rigi.velocity = new Vector2(finalSpeed / speedDecriment, rigi.velocity.y); 
            } 

            //Stant still
            else
            {
                // Idle damping; each physics step divides horizontal speed by 1.2.
                rigi.velocity = new Vector2(rigi.velocity.x / speedDecriment, rigi.velocity.y);
            }
        }
    }

    void Update()
    {
        //The Dog will only run off its own wild state if not in command!
        if(!command)
        {

            //If in the wild and wants to follow
            if(follow&&following)
            {
                //Raycasts to see if it will jump
                Vector3 fwdC = transform.TransformDirection(Vector3.right) * 1f;
                Vector3 bwdC = transform.TransformDirection(Vector3.left) * 1f;

                // Cooldown in frames between jumps; it starts at 100 so the first jump can't
                // happen right after the whistle.
                if(jumpCounter > 0)
                    jumpCounter--;

                //Used to know which raycast to use
                RaycastHit2D whichWay;
                // The probe goes toward the current motion, so a standing dog checks left; it may
                // also hit the dog's own collider.
                if(rigi.velocity.x > 0)
                    whichWay = Physics2D.Raycast(transform.position, fwdC, 1);
                else
                    whichWay = Physics2D.Raycast(transform.position, bwdC, 1);

                //Does the actual jump, if the raycast is hitting something
                if(whichWay.collider != null && jumpCounter == 0)
                {
                    rigi.AddForce(new Vector2(0,jumpForce));
                    jumpCounter = jumpLimit;
                }

            }

        }

        //If being commanded
        else
        {
            //Uses command information to act out
            switch(CommandTable[currentCommand,0])
            {
                //Invalid Move, end of commands
                case -1:
                    command = false;
                    ClearCommandTable();
                    break;

                //Walk
                case 0:
                    // The modifier counts units still to do; zero or negative skips the command.
                    if(CommandTable[currentCommand,1] > 0)
                        Walk();
                    else
                        IncreaseCommandPos();
                    break;
                
                //Run
                case 1:
                    if(CommandTable[currentCommand,1] > 0)
                        Run();
                    else
                        IncreaseCommandPos();
                    break;

                //Leap
                case 2:
                    Leap(CommandTable[currentCommand,1]);
                    break;

                //Stay
                case 3:
                    Stay();
                    break;

                //Bite
                case 4:
                    // Bite sets the flag but never advances, so the dog stays on this row until
                    // something clears the command.
                    bite = true;
                    break;                 
            }
        }
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            following = false;
        }

        else if(other.tag == "Enemy")
        {
            // Enemies die on contact only while bite is set.
            if(bite)
                Destroy(other.gameObject);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {

        if(other.tag == "Enemy")
        {
            if(bite)
                Destroy(other.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            following = true;
        }
    }

    //Functions for Commands
    void Walk()
    {
        // One unit is commandLim frames; after that the count drops by one and Update repeats
        // until it hits zero. Walk(3) is about 150 frames at speed 4.
        commandCounter++;
        if(commandCounter < commandLim)
        {
            rigi.velocity = new Vector2(runMaxSpeed/2,rigi.velocity.y);
        }
        else
        {
            CommandTable[currentCommand,1]--;
            commandCounter = 0;
        }
    }

    void Run()
    {
        commandCounter++;
        if(commandCounter < commandLim)
        {
            // Run speed is 8/1.5, about 5.33, against 4 for Walk.
            rigi.velocity = new Vector2(runMaxSpeed/1.5f,rigi.velocity.y);
        }
        else
        {
            CommandTable[currentCommand,1]--;
            commandCounter = 0;
        }
    }

    void Leap(int direction)
    {
        commandCounter++;
        if(commandCounter < commandLim)
        {
            //Leap Up
            if(direction == 0)
            {
                // commandStarted makes the impulse fire once per leap; IncreaseCommandPos resets
                // it.
                if(!commandStarted)
                {
                    rigi.AddForce(new Vector2(0,commandLeapVerY));
                    commandStarted = true;
                }
                // Up leap drifts right at walkSpeed+1 = 1.3 while airborne.
                rigi.velocity = new Vector2(walkSpeed+1,rigi.velocity.y);
            }

            //Leap Right
            else
            {
                if(!commandStarted)
                {
                    rigi.AddForce(new Vector2(0,commandLeapHorY));
                    commandStarted = true;
                }
                rigi.velocity = new Vector2(leapSpeed,rigi.velocity.y);
            }
        }

        else
        {
            IncreaseCommandPos();
        }
    }
    
    void Stay()
    {
        // Stay ends all playback and the following, so the dog waits until whistled again.
        command = false;
        follow = false;
        following = false;
        ClearCommandTable();
    }



    //Sets the Command Table to a -1 state
    public void ClearCommandTable()
    {
        // Does not reset commandStarted; that only happens in IncreaseCommandPos.
        command = false;
        commandCounter = 0;
        currentCommand = 0;

        for(int i = 0; i < CommandTable.GetLength(0); i++)
            for(int j = 0; j < CommandTable.GetLength(1); j++)
                CommandTable[i,j] = -1;
    }

    //Command Only, moves the Command slot
    void IncreaseCommandPos()
    {
        commandCounter = 0;
        commandStarted = false;
        currentCommand++;

        //Ends Command state
        if(currentCommand >= CommandTable.GetLength(0))
        {
            command = false;
            ClearCommandTable();
        }

    }
}
