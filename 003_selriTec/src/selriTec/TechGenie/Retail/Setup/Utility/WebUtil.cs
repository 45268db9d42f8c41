using System.Net;

namespace selriTec.TechGenie.Retail.Setup.Utility
{
    /// <summary>
    /// Calls to the registration service.
    /// </summary>
    public class WebUtil
    {
        /// <summary>
        /// Returns the body of the response to a GET of the url.
        /// </summary>
        public static string HttpGet(string url)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadString(url);
            }
        }
    }
}
