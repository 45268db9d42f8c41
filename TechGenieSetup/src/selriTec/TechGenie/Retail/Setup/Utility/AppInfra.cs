using System.IO;
using System.Xml.Linq;
using selriTec.TechGenie.Retail.Setup.Logging;

namespace selriTec.TechGenie.Retail.Setup.Utility
{
    public class AppInfra
    {
        /// <summary>
        /// The credential file that the installed TechGenie reads, beside the logs.
        /// </summary>
        public static readonly string UserCredentialFilePath = Path.Combine(CommonUtility.CommonAppDataPath(), "TechGenie", "UserCredential.xml");

        /// <summary>
        /// Writes the user's credentials for the installed TechGenie.
        /// </summary>
        public static void CreateUserCredentialXMLRetail(string userId, string accessCode, string serviceBaseUrl, string isRetail, string userName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(UserCredentialFilePath));
            new XElement("UserCredential",
                new XElement("UserID", userId),
                new XElement("AccessCode", accessCode),
                new XElement("ServiceBaseURL", serviceBaseUrl),
                new XElement("IsRetail", isRetail),
                new XElement("UserName", userName)).Save(UserCredentialFilePath);
        }
    }
}
