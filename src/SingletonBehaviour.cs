using UnityEngine;

/// <summary>
/// The one component of type T in the scene, found on first use.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T i;

    public static T instance
    {
        get
        {
            if (i == null)
            {
                i = FindObjectOfType<T>();
            }
            return i;
        }
    }
}
