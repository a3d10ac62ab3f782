namespace GoogleMobileAds.Api
{

    // Represents a user's gender.
    public enum Gender
    {
        /// <summary>
        /// Unknown is the zero value, used when no gender is given.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
