/*
 * An on-screen left or right button that steers the player through the static Player.Direction.
 * Pointer down or enter marks the button held, and up or exit releases it. FixedUpdate writes this
 * button's direction only while the shared value is Middle, so the first held button wins.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The steering value shared by every control through Player.Direction; Middle means no input.
/// </summary>
public enum Direction
{
    Left,
    Right,
    Middle
}
public class DirectionButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{

    [SerializeField]
    private Direction direction;

    private bool isDown = false;

    public bool IsDown {
        get
        {
            return isDown;
        }
        set
        {
            isDown = value;
            // Any release resets the shared direction to Middle, whichever control set it.
            if (!isDown)
            {
                Player.Direction = Direction.Middle;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsDown = true;


    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        IsDown = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        IsDown = true;
    }

    private void FixedUpdate()
    {
        // The direction is claimed only when it is free, so a second held button does not override
        // the first.
        if (IsDown)
        {
            //主角移动
            if (Player.Direction == Direction.Middle)
            {
                Player.Direction = direction;
            
            }
        }

    }

}
