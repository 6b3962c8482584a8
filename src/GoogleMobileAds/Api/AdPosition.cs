/*
 * Screen anchor positions where an ad view can be placed.
 */
namespace GoogleMobileAds.Api
{
    using System;

    [Serializable]
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
