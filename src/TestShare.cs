using UnityEngine;

/// <summary>
/// Debug on-screen button that triggers a share.
/// </summary>
public class TestShare : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnGUI()
    {
        // A large fixed size so it is easy to hit on a phone screen.
        if (GUILayout.Button("Share", GUILayout.Width(500), GUILayout.Height(220)))
        {
            Singleton<ShareManager>.instance.Share();
        }
    }
}
