// Stands in for the DrarelixPlugin analytics plugin (nothing is reported).
public static class DrarelixPlugin
{
    public static void EventWithPrice(string eventKey, string currencyCode, double price, int times)
    {
    }
}
