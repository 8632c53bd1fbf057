using UnityEngine;

/// <summary>
/// Base for scripts that move their own transform, reached through trans.
/// </summary>
public class SelfTransform : MonoBehaviour
{
    public Transform trans
    {
        get
        {
            return transform;
        }
    }
}
