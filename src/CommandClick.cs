/*
 * On click, passes type to CommandHub's CommandMenu as its pending click.
 */
using UnityEngine;

public class CommandClick : MonoBehaviour
{
    public GameObject CommandHub;

    public string type;


    void OnMouseDown()
    {
        CommandHub.GetComponent<CommandMenu>().clicked = type;   
    }
}
