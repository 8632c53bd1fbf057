using UnityEngine;

/// <summary>
/// Button handler that triggers a share.
/// </summary>
public class ShareApp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Share()
    {
        Singleton<ShareManager>.instance.Share();
    }
}
