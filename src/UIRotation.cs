using UnityEngine;

/// <summary>
/// Spins around the Y axis at 80 degrees per second.
/// </summary>
public class UIRotation : SelfTransform
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        trans.localEulerAngles += Vector3.up * Time.deltaTime * 80;
    }
}
