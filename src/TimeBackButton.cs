/*
 * A hold-to-rewind button. Pressing starts GameData's time-back if any charge remains, and
 * releasing resumes time unless the game has ended. It shows the cautions object on
 * NotifyGamePause and hides it on NotifyGameTimeBack.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TimeBackButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [SerializeField]
    private GameObject cautions;

    private bool isDown = false;


    private void Awake()
    {
        GameEvent.EventBase<NotifyGamePause>.AddEventListener((e) =>
        {
            cautions.SetActive(true);
        });

        GameEvent.EventBase<NotifyGameTimeBack>.AddEventListener((e) =>
        {
            cautions.SetActive(false);
        });
    }
    public bool IsDown
    {
        get
        {
            return isDown;
        }
        set
        {
            isDown = value;
        }
    }

    private void FixedUpdate()
    {
        if(IsDown)
        {
            
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // With no charge left, a press does nothing, but the release still calls TimeGoOn.
        if (Singleton<GameData>.instance.HasTime())
        {
            Singleton<GameData>.instance.TimeBack();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The End state is excluded so that releasing after game over does not restart time.
        if (Singleton<GameData>.instance.TimeState != TimeStateEnum.End)
        {
            Singleton<GameData>.instance.TimeGoOn();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
       
    }


}
