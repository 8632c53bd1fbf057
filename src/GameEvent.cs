using System;

/// <summary>
/// Game-wide events. Each event type has its own listeners, and Notify raises an event to all of them.
/// </summary>
public static class GameEvent
{
    public static class EventBase<T>
    {
        private static Action<T> listeners;

        public static void AddEventListener(Action<T> listener)
        {
            listeners += listener;
        }

        public static void Notify(T e)
        {
            if (listeners != null)
            {
                listeners(e);
            }
        }
    }
}

public class NotifyGameOver
{
}

public class NotifyGamePause
{
}

public class NotifyGameTimeBack
{
}

public class NotifyPlayerMoneyChange
{
    public int Money;
}

/// <summary>
/// Rewind time left divided by the maximum, from 0 to 1.
/// </summary>
public class NotifyCurrentTimeBack
{
    public float CurrentTimeBackPercent;
}

public class NotifyCurrentTime
{
    public float CurrentTime;
}
