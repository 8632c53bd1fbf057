/*
 * A floating joystick for touch screens. A press on the left 60% of the screen moves the stick to
 * the touch point. While held, each touch in that area is fed to ScrollCircle.OnDrag every frame,
 * and release calls OnEndDrag. Pixel positions are mapped to a reference space 800 units wide
 * whose height keeps the screen's aspect ratio.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoyStickPosition : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private RectTransform joyStick;

    [SerializeField]
    private ScrollCircle scrollCircle;

    private bool isDown = false;

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 pos = eventData.position;
        // Presses at or right of 60% of the width, e.g. x ≥ 648 on a 1080-wide screen, leave the
        // stick where it is but still mark it held.
        if (pos.x < (0.6f) * Screen.width)
        {
            // Example on a 1080×1920 screen: x 540 → 400, and y 960 → 0.5 × 1422.2 ≈ 711.
            pos.x = pos.x / Screen.width * 800;
            pos.y = pos.y / Screen.height * (800f * Screen.height / Screen.width);
            joyStick.anchoredPosition = pos;
        }

        isDown = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        scrollCircle.OnEndDrag();
        isDown = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Raw touches are read instead of the event data, so with several touches on the left each
        // one calls OnDrag and the last one wins that frame.
        if(isDown && Input.touches != null && Input.touches.Length > 0)
        {
            foreach (var touch in Input.touches)
            {
                if (touch.position.x < (0.6f) * Screen.width)
                {
                    Vector2 pos = touch.position;
                    if (pos.x < (0.6f) * Screen.width)
                    {
                        pos.x = pos.x / Screen.width * 800;
                        pos.y = pos.y / Screen.height * (800f * Screen.height / Screen.width);
                        scrollCircle.OnDrag(pos);
                    }

                }
            }
        }
    }
}
