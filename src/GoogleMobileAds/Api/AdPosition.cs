namespace GoogleMobileAds.Api
{
    // Represents the positon an AdView will be placed on screen.
    public enum AdPosition
    {
        /// <summary>
        /// Corner and edge placement choices for a banner view on screen.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
