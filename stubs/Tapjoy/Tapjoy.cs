// Stands in for the Tapjoy SDK's TapjoyUnity.Tapjoy (nothing is reported).
namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static void SetUserLevel(int userLevel)
        {
        }

        public static void TrackPurchase(string productId, string currencyCode, double productPrice, string campaignId)
        {
        }
    }
}
