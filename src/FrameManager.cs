using UnityEngine;

public class FrameManager : MonoBehaviour
{
    private void Awake()
    {
        // Caps rendering at 60 frames per second.
        Application.targetFrameRate = 60;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
