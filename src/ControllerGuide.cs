/*
 * Shows the controller guide only until it has been dismissed once. If the PlayerPrefs key exists,
 * the object hides itself in Awake. Otherwise time and sound are paused until SkipGuide stores the
 * key and resumes time.
 */
using UnityEngine;

public class ControllerGuide : MonoBehaviour
{
    

    /// <summary>
    /// Only the key's presence matters; StyleController checks the same key to keep the default
    /// style until the guide is skipped.
    /// </summary>
    private const string CONTROLLER_GUIDE_KEY = "CONTROLLER_GUIDE_KEY";
    private void Awake()
    {

        if(PlayerPrefs.HasKey(CONTROLLER_GUIDE_KEY))
        {
            gameObject.SetActive(false);
        }
        else
        {
            Singleton<GameData>.instance.TimeState = TimeStateEnum.Pause;
            SingletonBehaviour<SoundManager>.instance.Pause();
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SkipGuide()
    {
        // The stored value is never read; later runs only test HasKey.
        PlayerPrefs.SetString(CONTROLLER_GUIDE_KEY, CONTROLLER_GUIDE_KEY);
        Singleton<GameData>.instance.TimeGoOn();
        gameObject.SetActive(false);
    }
}
