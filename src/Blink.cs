/*
 * Toggles this object's SpriteRenderer on and off; with countLim 40 the counter passes the limit
 * on the 41st frame, so visibility flips every 41 frames.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
    public int countLim = 40;
    private int counter = 0;

    // Update is called once per frame
    void Update()
    {
        counter++;

        if(counter > countLim)
        {
            counter = 0;
            if(GetComponent<SpriteRenderer>().enabled)
                GetComponent<SpriteRenderer>().enabled = false;
            else
                GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}
