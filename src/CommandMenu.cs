/*
 * Collects up to ten dog commands from clicks and hands them to the Dog. CommandClick sets the
 * public clicked string, which Update polls while inUse: Walk and Run open a number submenu, Leap
 * opens a direction submenu, Go calls CommandReady, and anything else goes straight to AddToTable.
 * Each path that consumes a click resets clicked to a single space, and Escape or Backspace close
 * the submenu before undoing or exiting.
 */
using System;
using UnityEngine;

public class CommandMenu : MonoBehaviour
{
    public GameObject[] Lines;
    public GameObject Arrow;
    public GameObject SideBar;
    public GameObject Camera;

    public GameObject NumberMenu;
    public GameObject LeapMenu;
    
    /// <summary>
    /// A single space means no pending click; every comparison in Update depends on that exact
    /// value.
    /// </summary>
    public string clicked = " ";
    public bool inUse = false;
    /// <summary>
    /// Cleared each frame so the arrow lands on the first empty row the redraw loop finds.
    /// </summary>
    private bool arrowSet = false;
    private float startY;

    /// <summary>
    /// AddToTable stores this for every command, Stay and Bite included, and nothing resets it
    /// after use.
    /// </summary>
    private int modifier = -1;
    int currentSlot = 0;
    /// <summary>
    /// Ten rows of type code and modifier: 0 Walk, 1 Run, 2 Leap, 3 Stay, 4 Bite, -1 empty. Rows
    /// fill in order from currentSlot.
    /// </summary>
    int[,] CommandTable = new int[10,2];

    private bool subMenu = false;
    private bool numberMenu = false;

    private bool walk = false;

    void Start()
    {
        startY = transform.position.y;

        // Without this the ints default to 0 and every row would render as Walk(0) instead of a
        // blank line.
        ResetTable();
        
    }

    void Update()
    {
        if(inUse)
        {
            arrowSet = false;

            //Sets the Command lines
            for(int i = 0; i < Lines.GetLength(0); i++)
            {

                // Codes outside -1 to 4 keep this text. Lines must not have more entries than the
                // table's ten rows.
                string text = "bla";
                switch (CommandTable[i,0])
                {
                    case -1:
                        text = "______";

                        //One of the lines is placed underneath all the others, and the Arrow goes on that line
                        if(!arrowSet)
                        {
                            // The arrow marks the first row reading -1; if no row does, it stays
                            // where it was.
                            Arrow.transform.position = new Vector3(Arrow.transform.position.x, Lines[i].transform.position.y,Arrow.transform.position.z);
                            arrowSet = true;
                        }
                        
                        break;
                    case 0:
                        text = "Walk(" + CommandTable[i,1] + ");";
                        break;
                    case 1:
                        text = "Run(" + CommandTable[i,1] + ");";
                        break;
                    case 2:

                        string leapDirection;
                        if(CommandTable[i,1] == 0)
                            leapDirection = "Up";
                        else
                            leapDirection = "Right";
                        text = "Leap(" + leapDirection + ");";
                        break;
                    case 3:
                        text = "Stay();";
                        break;
                    case 4:
                        text = "Bite();";
                        break;
                }
                Lines[i].GetComponent<TextMesh>().text = text;
            }


            //If no sub-menu options are used
            //Watches for clicks to verify what command is beign chosen 
            //Sets modifier in case it is required
            if(!subMenu)
            {
                //A command is clicked
                if(clicked != " ")
                {
                    //Walk;
                    if(clicked == "Walk")
                    {
                        // Walk and Run share the number submenu; walk records which of the two Ok
                        // should add. clicked stays Walk, which no submenu test matches.
                        subMenu = true;
                        numberMenu = true;
                        walk = true;
                        NumberMenu.transform.GetChild(0).GetComponent<TextMesh>().text = clicked;//Changes Submenu descriptor
                    }
                    //Run;
                    else if(clicked == "Run")
                    {
                        subMenu = true;
                        numberMenu = true;
                        walk = false;
                        NumberMenu.transform.GetChild(0).GetComponent<TextMesh>().text = clicked;//Changes Submenu descriptor
                    }
                    //Leap;
                    else if(clicked == "Leap")
                    {
                        subMenu = true;
                        numberMenu = false;
                    }
                    //Go
                    else if(clicked == "Go")
                    {
                        CommandReady();
                    }
                    //Anything else
                    else
                        AddToTable();                   
                }
            }
            //The Submenu is open, the clicks will be about modifiers
            else
            {

                //Number
                if(numberMenu)
                {
                    NumberMenu.transform.position = new Vector3(Camera.transform.position.x + 5.5f, Camera.transform.position.y + 1.5f, NumberMenu.transform.position.z);

                    //Plus
                    if(clicked == "Plus")
                    {
                        // The number lives only in child 1's text and must parse as an integer; it
                        // has no bounds, so 0 and negatives pass.
                        int number = Convert.ToInt32(NumberMenu.transform.GetChild(1).GetComponent<TextMesh>().text);
                        number++;
                        NumberMenu.transform.GetChild(1).GetComponent<TextMesh>().text = number.ToString();

                        clicked = " ";
                    }
                    //Minus
                    else if(clicked == "Minus")
                    {
                        int number = Convert.ToInt32(NumberMenu.transform.GetChild(1).GetComponent<TextMesh>().text);
                        number--;
                        NumberMenu.transform.GetChild(1).GetComponent<TextMesh>().text = number.ToString();

                        clicked = " ";
                    }
                    //Go
                    else if(clicked == "Ok")
                    {
                        // clicked is rewritten to Walk or Run so AddToTable can map the type. The
                        // number text is kept for the next opening; Dog skips Walk and Run rows
                        // whose value is 0 or less.
                        modifier = Convert.ToInt32(NumberMenu.transform.GetChild(1).GetComponent<TextMesh>().text);
                        if(walk)
                            clicked = "Walk";
                        else
                            clicked = "Run";
                        AddToTable();
                    }
                }
                //Leap
                else
                {
                    LeapMenu.transform.position = new Vector3(Camera.transform.position.x + 5, Camera.transform.position.y + 1.5f, LeapMenu.transform.position.z);

                    //Up
                    if(clicked == "Up")
                    {
                        modifier = 0;
                        clicked = "Leap";
                        AddToTable();
                    }
                    //Right
                    else if(clicked == "Right")
                    {
                        modifier = 1;
                        clicked = "Leap";
                        AddToTable();
                    }
                }


            }

            //Back to show up the Command Menu Window
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                //Close the Submenu
                if(subMenu)
                {
                    MoveSubWindow();
                }

                //Exit command Menu
                else
                {
                    // Leaving the menu discards unsent rows; MoveWindow then hides the window and
                    // resets currentSlot.
                    ResetTable();
                    MoveWindow();
                }
            }


            //Backspace
            if(Input.GetKeyDown(KeyCode.Backspace))
            {
                if(!subMenu)
                {
                    // Removes the last row: currentSlot steps back and that row returns to -1.
                    // With the submenu open, Backspace only closes it.
                    if(currentSlot > 0)
                    {
                        currentSlot--;
                        CommandTable[currentSlot,0] = -1;
                        CommandTable[currentSlot,1] = -1;
                    }
                }
                else
                {
                    MoveSubWindow();
                }
            }

        }
        

    }

    //Adds a command to the table
    private void AddToTable()
    {
        int type = -1;
        switch (clicked)
        {
            case "Walk":
                type = 0;
                break;
            case "Run":
                type = 1;
                break;
            case "Leap":
                type = 2;
                break;
            case "Stay":
                type = 3;
                break;
            case "Bite":
                type = 4;
                break;
        }


        // Cleared before storing so the click is not handled again next frame, even when the table
        // is full.
        clicked = " ";//It was double Real clicked....

        // A full table of ten rows takes no more.
        if(currentSlot < CommandTable.GetLength(0))
        {
            CommandTable[currentSlot,0] = type;
            CommandTable[currentSlot,1] = modifier;

            currentSlot++;
        }

        if(subMenu)
            MoveSubWindow();
    }

    //Resets the Command Table, cause we're done with the menu.
    private void ResetTable()
    { 
        for(int i = 0; i < CommandTable.GetLength(0); i++)
            for(int j = 0; j < CommandTable.GetLength(1); j++)
                CommandTable[i,j] = -1;
    }
    
    //Sends the Command Table to the Puppy
    private void CommandReady()
    {
        // Copies cell by cell into the Dog's own table, so the ResetTable below does not change
        // what the dog runs.
        for(int i = 0; i < CommandTable.GetLength(0); i++)
            for(int j = 0; j < CommandTable.GetLength(1); j++)
                GameObject.FindGameObjectWithTag("Dog").GetComponent<Dog>().CommandTable[i,j] = CommandTable[i,j];
        
        // Dog.Update sees command true and works through the rows from its currentCommand.
        GameObject.FindGameObjectWithTag("Dog").GetComponent<Dog>().command = true;
        ResetTable();

        // Shows the Command(); bubble; MoveWindow then closes the window, since inUse is true
        // here.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().CommandEnded();

        MoveWindow();
    }





    //Moves the Window
    public void MoveWindow()
    {
        // Toggles on inUse: Player calls it on C to open, and Escape and CommandReady call it to
        // close.
        if(inUse)
        {
            transform.position = new Vector3(Camera.transform.position.x,100,transform.position.z);
            SideBar.transform.position = new Vector3(Camera.transform.position.x, 100, transform.position.z);           
            inUse = false;

            //Reseting variables and stuff to make sure the calls will act fresh.

            clicked = " ";
            currentSlot = 0;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().inMenu = false;
        }

        else
        {
            // Opens 5 units left of the camera's centre, with SideBar 5.25 to the right of the
            // window.
            transform.position = new Vector3(Camera.transform.position.x - 5,Camera.transform.position.y,transform.position.z);

            SideBar.transform.position = new Vector3(transform.position.x + 5.25f, transform.position.y, transform.position.z);
            inUse = true;
        }
    }

    //Sends the Submenu window away
    void MoveSubWindow()
    {
        // Clears the pending click and walk flag; the number text is left as it was.
        subMenu = false;
        NumberMenu.transform.position = new Vector3(NumberMenu.transform.position.x,100,NumberMenu.transform.position.z);
        LeapMenu.transform.position = new Vector3(NumberMenu.transform.position.x,100,LeapMenu.transform.position.z);
        clicked = " ";
        walk = false;
    }
}
