/*
 * A joystick knob built on ScrollRect. OnDrag shows the stick, places the knob at the given
 * position relative to the stick's own anchored position, and clamps it to a circle. It then sets
 * Player.Direction to Left or Right from the sign of x. OnEndDrag resets the direction to Middle
 * and hides the stick.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 控制摇杆范围的类
/// </summary>
public class ScrollCircle : ScrollRect
{
    RectTransform rTrans;
    float _mRadius;
    const float RadiusScale = 1.5f;

    protected override void Awake()
    {
        base.Awake();
        rTrans = GetComponent<RectTransform>();
    }

    protected override void Start()
    {
        base.Start();
        // The radius is 1.5 times the knob's width, e.g. a knob 100 wide gives 150.
        _mRadius = content.sizeDelta.x * RadiusScale;
    }

    public void OnDrag(Vector2 contentPosition)
    {
     
        gameObject.SetActive(true);
        content.anchoredPosition = contentPosition - rTrans.anchoredPosition;
        // Example: a knob at (300, 400) is 500 from the centre, so with radius 150 it is pulled
        // back to (90, 120).
        contentPosition = content.anchoredPosition;

        //限制操纵杆的范围
        if (contentPosition.magnitude > _mRadius)
        {
            contentPosition = contentPosition.normalized * _mRadius;
            SetContentAnchoredPosition(contentPosition);
        }
        // When x is exactly 0 the direction is left as it was.
        Vector2 pos = content.anchoredPosition.normalized;
        if(pos.x < 0)
        {
            Player.Direction = Direction.Left;
        }
        if (pos.x > 0)
        {
            Player.Direction = Direction.Right;
        }


    }

    public void OnEndDrag()
    {
        Player.Direction = Direction.Middle;
        gameObject.SetActive(false);
    }

}
