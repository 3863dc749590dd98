namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender options used for an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is the default value 0 for requests with no gender given.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
