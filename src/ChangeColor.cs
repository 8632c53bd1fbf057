/*
 * Cycles a UI Text's color through six hues. It raises one RGB channel to 1 and then lowers
 * another to 0.3, so every channel stays between 0.3 and 1. The index of the channel being raised
 * and the index of the channel being lowered each step round-robin 0→1→2→0. The toggle field
 * decides which of the two phases runs. Starting from red, the order is yellow, green, cyan, blue,
 * magenta and back to red.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeColor : MonoBehaviour
{
    private Text text;
    /// <summary>
    /// Starts at red (1, 0.3, 0.3).
    /// </summary>
    private float[] colors = new float[3] { 1, 0.3f, 0.3f };
    /// <summary>
    /// Green is raised first, which turns red into yellow.
    /// </summary>
    private int currentChannel = 1;
    /// <summary>
    /// Red is the first channel to be lowered.
    /// </summary>
    private int previousChannel;
    /// <summary>
    /// True while a channel is rising, false while one is falling.
    /// </summary>
    private bool toggle = true;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // With no Text component on this object there is nothing to tint.
        if(text == null)
        {
            return;
        }

        if(toggle)
        {
            colors[currentChannel] += Time.deltaTime;
            if (colors[currentChannel] > 1)
            {
                colors[currentChannel] = 1f;
                toggle = false;
                currentChannel++;
                if (currentChannel > 2)
                {
                    currentChannel = 0;
                }
            }
        }

        if (toggle)
        {
            colors[currentChannel] += Time.deltaTime / 2;
            if (colors[currentChannel] > 1)
            {
                colors[currentChannel] = 1f;
                toggle = false;
                currentChannel++;
                if(currentChannel > 2)
                {
                    currentChannel = 0;
                }
            }
        }
        else
        {
            // Fading a channel from 1 down to 0.3 at half speed takes about 1.4 seconds (0.7 /
            // 0.5).
            colors[previousChannel] -= Time.deltaTime /2;
            if(colors[previousChannel] < 0.3f)
            {
                colors[previousChannel] = 0.3f;
                toggle = true;
                previousChannel++;
                if(previousChannel > 2)
                {
                    previousChannel = 0;
                }
            }
        }

        // The color is rebuilt every frame, and the three-argument Color constructor leaves alpha
        // at 1.
        text.color = new Color(colors[0], colors[1], colors[2]);

    }
}
