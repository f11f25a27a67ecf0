/*
 * Counts frames and writes the count to Text each time accumulated time passes one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class WrieFrameRate : MonoBehaviour
{
    Text frames;
    float elapsedTime = 0.0f;
    int fps = 0;

    void Start () 
	{
        frames = GetComponent<Text>();
	}
	
	void Update ()
    {
        ++fps;
        elapsedTime += Time.deltaTime;
        if(elapsedTime > 1.0f)
        {
            // Keeps the leftover fraction of a second for the next window.
            elapsedTime -= 1;
            frames.text = "fbs = " + fps;
            fps = 0;
        }
    }
}
