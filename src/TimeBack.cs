using UnityEngine;

/// <summary>
/// Keyboard rewind for testing. Holding J rewinds and releasing resumes, like TimeBackButton.
/// </summary>
public class TimeBack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            // Rewind only starts while stored rewind time remains.
            if(Singleton<GameData>.instance.HasTime())
            {
                Singleton<GameData>.instance.TimeBack();
            }
        }


        if (Input.GetKeyUp(KeyCode.J))
        {
            // Releasing after the game ended must not restart time.
            if (Singleton<GameData>.instance.TimeState != TimeStateEnum.End)
            {
                Singleton<GameData>.instance.TimeGoOn();
            }
        }
    }
}
