using System.IO;
using System.Text.RegularExpressions;

namespace selriTec.TechGenie.Retail.Setup.Utility
{
    public class CommonHelper
    {
        /// <summary>
        /// A name, an @ and a domain with a dot, without spaces.
        /// </summary>
        public static bool IsValidEmailAddress(string email)
        {
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// Whether the TechGenie program is installed.
        /// </summary>
        public static bool IsTechGenieInstalled()
        {
            return File.Exists(GlobalVariables.TechGenieAppPath);
        }
    }
}
