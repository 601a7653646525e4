namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a gender.
    /// </summary>
    /// <remarks>Unknown results in no targeting information being sent.</remarks>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female,
    }
}
