/// <summary>
/// Run time states checked by input, UI and style code; End blocks resuming time.
/// </summary>
public enum TimeStateEnum
{
    None,
    Pause,
    GoOn,
    GoBack,
    End
}
