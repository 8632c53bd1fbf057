/// <summary>
/// One instance of T, created on first use.
/// </summary>
public static class Singleton<T> where T : class, new()
{
    private static T i;

    public static T instance
    {
        get
        {
            if (i == null)
            {
                i = new T();
            }
            return i;
        }
    }
}
