using System.Globalization;
using selriTec.TechGenie.Retail.Setup.Resources.Localization;

namespace selriTec.TechGenie.Retail.Setup.Utility.ViewModels
{
    /// <summary>
    /// The setup's texts in the chosen language; a language without its own resources gets the
    /// neutral (English) ones.
    /// </summary>
    public class LocalizationManagerVM
    {
        /// <summary>
        /// Sets the language, by culture name such as "de-DE", of every text looked up afterwards.
        /// </summary>
        public void SetCurrentCultureLanguage(string cultureName)
        {
            String_Resources_Localization.Culture = new CultureInfo(cultureName);
        }

        public string GetLocaleResourceString(string key)
        {
            return String_Resources_Localization.ResourceManager.GetString(key, String_Resources_Localization.Culture);
        }
    }
}
