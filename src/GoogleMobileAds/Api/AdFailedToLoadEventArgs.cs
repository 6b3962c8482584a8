using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event data that carries the error message when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
		/// <summary>
		/// Gets or sets the error message.
		/// </summary>
		/// <value>The message.</value>
		public string Message { get; set; }
    }
}
