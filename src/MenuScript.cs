/*
 * Keyboard menu for the dog's attributes: Up and Down pick a variable row, Return opens a
 * three-choice submenu beside it, Left and Right pick a choice, and Return writes it into the row
 * followed by a semicolon. Any choice for the first row also rescales the Dog. The window parks at
 * y 10 and shows at its scene y while inUse, which Player sets on Q; Escape from the rows clears
 * Player.inMenu and hides it again.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour
{
    public string Header;
    public string[] Variables;

    public string[] Choices1;

    public string[] Choices2;

    public string[] Choices3;


    public GameObject HeaderObj;

    public GameObject[] VariableObj;

    public GameObject[] ChoiceObj;

    public GameObject SubMenu;

    public Sprite GrayButton;

    public Sprite SelectedButton;


    /// <summary>
    /// Scene-placed y, captured in Start before MoveUp parks the window at y 10.
    /// </summary>
    private float activeY;
    public bool inUse = false;

    int selected = 0;
    int subSelected = 0;

    bool subMenu = false;

    int choice = 0;

    void Start()
    {
        activeY = transform.position.y;
        MoveUp();

        HeaderObj.GetComponent<TextMesh>().text = Header;
        SubMenu.transform.position = new Vector3(SubMenu.transform.position.x,10,SubMenu.transform.position.z);

    }

    void Update()
    {
        if(inUse)
        { 
            if(!subMenu)
            { 
                // The loop runs over Variables but indexes VariableObj, so VariableObj needs at
                // least as many entries.
                for(int i = 0; i < Variables.Length; i++)
                {
                    VariableObj[i].GetComponent<SpriteRenderer>().sprite = GrayButton;
                }
                VariableObj[selected].GetComponent<SpriteRenderer>().sprite = SelectedButton;



                // Moved back into view every frame while in use, since Start and MoveUp leave it
                // at y 10.
                transform.position = new Vector3(transform.position.x,activeY,transform.position.z);


                if(Input.GetKeyDown(KeyCode.DownArrow))
                {
                    // Selection clamps at both ends rather than wrapping.
                    if(selected < Variables.Length - 1)
                        selected++;
                }

                if(Input.GetKeyDown(KeyCode.UpArrow))
                {
                    if(selected > 0)
                        selected--;
                }

                if(Input.GetKeyDown(KeyCode.Return))
                {
                    // The submenu branch runs only from the next frame, so this Return press does
                    // not also confirm a choice.
                    subMenu = true;
                    SubMenu.transform.position = new Vector3(SubMenu.transform.position.x, VariableObj[selected].transform.position.y,SubMenu.transform.position.z);

                    // Row 0 uses Choices1, row 1 Choices2 and any later row Choices3; each array
                    // and ChoiceObj need at least three entries.
                    if(selected == 0)
                    {
                        ChoiceObj[0].transform.Find("Choice").GetComponent<TextMesh>().text = Choices1[0];
                        ChoiceObj[1].transform.Find("Choice").GetComponent<TextMesh>().text = Choices1[1];
                        ChoiceObj[2].transform.Find("Choice").GetComponent<TextMesh>().text = Choices1[2];
                    }
                    else if(selected == 1)
                    {
                        ChoiceObj[0].transform.Find("Choice").GetComponent<TextMesh>().text = Choices2[0];
                        ChoiceObj[1].transform.Find("Choice").GetComponent<TextMesh>().text = Choices2[1];
                        ChoiceObj[2].transform.Find("Choice").GetComponent<TextMesh>().text = Choices2[2];
                    }

                    else
                    {
                        ChoiceObj[0].transform.Find("Choice").GetComponent<TextMesh>().text = Choices3[0];
                        ChoiceObj[1].transform.Find("Choice").GetComponent<TextMesh>().text = Choices3[1];
                        ChoiceObj[2].transform.Find("Choice").GetComponent<TextMesh>().text = Choices3[2];
                    }




                }



                //Back
                if(Input.GetKeyDown(KeyCode.Escape))
                {
                    // Finds the player by object name, not by tag.
                    GameObject.Find("Player").GetComponent<Player>().inMenu = false;
                    inUse = false;
                    MoveUp();
                    // Reset so the next opening starts on the first row.
                    selected = 0;
                }
            }


            else
            {
                for(int i = 0; i < ChoiceObj.Length; i++)
                {
                    ChoiceObj[i].GetComponent<SpriteRenderer>().sprite = GrayButton;
                }
                ChoiceObj[subSelected].GetComponent<SpriteRenderer>().sprite = SelectedButton;



                if(Input.GetKeyDown(KeyCode.RightArrow))
                {
                    // Clamped to the ChoiceObj range, without wrapping.
                    if(subSelected < ChoiceObj.Length - 1)
                        subSelected++;
                }

                if(Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    if(subSelected > 0)
                        subSelected--;
                }




                if(Input.GetKeyDown(KeyCode.Return))
                {
                    if(selected == 0)
                    {
                        VariableObj[selected].transform.Find("Choice").GetComponent<TextMesh>().text = Choices1[subSelected] + ";";
                        // Sets the dog's scale to 5.5, 11 or 20 for the first, second or any later
                        // choice; the z scale stays 1.
                        if(subSelected == 0)
                            GameObject.FindGameObjectWithTag("Dog").transform.localScale = new Vector3(5.5f,5.5f,1);
                        
                        else if(subSelected == 1)
                            GameObject.FindGameObjectWithTag("Dog").transform.localScale = new Vector3(11,11,1);

                        else
                            GameObject.FindGameObjectWithTag("Dog").transform.localScale = new Vector3(20,20,1);
                    }
                    else if(selected == 1)
                        VariableObj[selected].transform.Find("Choice").GetComponent<TextMesh>().text = Choices2[subSelected] + ";";


                    else
                        VariableObj[selected].transform.Find("Choice").GetComponent<TextMesh>().text = Choices3[subSelected] + ";";

                    // Reset so the next submenu opens on the first choice.
                    subSelected = 0;
                    subMenu = false;
                    SubMenu.transform.position = new Vector3(SubMenu.transform.position.x, 10,SubMenu.transform.position.z);
                }


                //Back
                if(Input.GetKeyDown(KeyCode.Escape))
                {
                    // Escape inside the submenu closes it and leaves the row's text unchanged;
                    // because only this branch runs, the window stays open.
                    subMenu = false;
                    SubMenu.transform.position = new Vector3(SubMenu.transform.position.x, 10,SubMenu.transform.position.z);
                    subSelected = 0;
                }


            }

        }
    }



    /// <summary>
    /// Parks the window at y 10; Update brings it back to activeY while inUse.
    /// </summary>
    void MoveUp()
    {
        transform.position = new Vector3(transform.position.x,10,transform.position.z);
    }
}
