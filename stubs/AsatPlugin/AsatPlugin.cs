// Stands in for the AsatPlugin attribution/analytics plugin (nothing is reported).
public static class AsatPlugin
{
    public static void Event(string eventKey, int times)
    {
    }

    public static void Track()
    {
    }
}
