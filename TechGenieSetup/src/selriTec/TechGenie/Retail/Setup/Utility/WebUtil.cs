using System;
using System.Net;

namespace selriTec.TechGenie.Retail.Setup.Utility
{
    /// <summary>
    /// Calls to the registration service.
    /// </summary>
    public class WebUtil
    {
        /// <summary>
        /// Returns the body of the response to a GET of the url, or an empty string when the call
        /// fails; the callers read an empty answer as a failed call.
        /// </summary>
        public static string HttpGet(string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    return client.DownloadString(url);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
