namespace GoogleMobileAds.Api
{
    // Represents a banner ad position.
    public enum AdPosition
    {
        /// <summary>
        /// The banner is anchored to the top or bottom edge of the screen.
        /// </summary>
        Top,
        Bottom,
    }
}
