/*
 * Fades this sprite out and then destroys its object: after 30 frames, alpha drops 0.025 per frame
 * with RGB forced to white, taking about 40 frames.
 */
using UnityEngine;

public class CommandBubble : MonoBehaviour
{
    int counter = 0;
    int countLimit = 30;
    float fadeSpeed = 0.025f;
 
    // Update is called once per frame
    void Update()
    {
        counter++;

        if(counter > countLimit)
        {
            GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,GetComponent<SpriteRenderer>().color.a - fadeSpeed);

            if(GetComponent<SpriteRenderer>().color.a <= 0.001)
                Destroy(gameObject);
        }   
    }
}
