/*
 * Starts the setup application: picks a UI culture from the Windows culture, stops if another
 * instance is running, and otherwise reads the setup mode and trial days from encrypted app
 * settings. Culture is resolved first because the localized duplicate-instance message needs it.
 * Culture is kept in two places, the static CurrentCulture property and
 * GlobalVariables.CurrentCulture, and each switch branch sets both. Failed settings reads fall
 * back to defaults instead of stopping startup.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Configuration;
using System.Globalization;
using selriTec.TechGenie.Retail.MelneVo.Setup.Bll;
using selriTec.TechGenie.Retail.Setup.Utility;
using System;
using selriTec.TechGenie.Retail.Setup.Utility.ViewModels;

namespace selriTec.TechGenie.Retail.MelneVo.Setup
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        #region Private Const

        // Language Codes   
        private const string EnglishLanguageCode = "1033";
        /// <summary>
        /// These codes are what the CurrentCulture setter takes; it turns each back into a culture
        /// name.
        /// </summary>
        private const string SpanishLanguageCode = "1034";
        private const string GermanLanguageCode = "1031";
        private const string PortugueseLanguageCode = "2070";
        private const string FrenchLanguageCode = "1036";        
        
        #endregion

        #region Private Declaration
        /// <summary>
        /// Holds a culture name such as "fr-FR", not a code; null until OnStartup assigns
        /// CurrentCulture.
        /// </summary>
        private static string _CurrentCulture;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Application.Startup"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.StartupEventArgs"/> that contains the event data.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            #region Set UI Culture
            // Only these five exact names are recognized; a variant such as "en-GB" or "pt-BR"
            // falls to the default and gets English.
            var localWinCulture = CultureInfo.CurrentCulture.Name;
            switch (localWinCulture)
            {
                case "en-US":
                    CurrentCulture = EnglishLanguageCode;
                    GlobalVariables.CurrentCulture = "en-US";
                    break;
                case "es-ES":
                    CurrentCulture = SpanishLanguageCode;
                    GlobalVariables.CurrentCulture = "es-ES";
                    break;
                case "fr-FR":
                    CurrentCulture = FrenchLanguageCode;
                    GlobalVariables.CurrentCulture = "fr-FR";
                    break;
                case "de-DE":
                    CurrentCulture = GermanLanguageCode;
                    GlobalVariables.CurrentCulture = "de-DE";
                    break;
                case "pt-PT":
                    CurrentCulture = PortugueseLanguageCode;
                    GlobalVariables.CurrentCulture = "pt-PT";
                    break;
                default:
                    CurrentCulture = EnglishLanguageCode;
                    GlobalVariables.CurrentCulture = "en-US";
                    break;
            }
            #endregion
            
            #region Check App Instance
            var curretproc = Process.GetCurrentProcess();
            // Set before the instance check so the message below comes back in the chosen
            // language.
            ViewModelLocator.LocalizationManagerVMStatic.SetCurrentCultureLanguage(CurrentCulture);
            // Any other process with this name, meaning one whose Id differs from the current one,
            // counts as an instance already running.
            if (Process.GetProcessesByName("TechGenieSetup").Any(P=> P.Id != curretproc.Id))
            {
                MessageBox.Show(ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("Appxaml"), "TechGenie", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                Current.Shutdown();
            }
            #endregion
            else
            {
                #region Check Setup Name based on Config for Layout and Features

                // Defaults kept if a read fails; the trial-days default stays local and is never
                // copied to GlobalVariables.
                var tempSetupName = "1";
                var tempTrialDays = "0";
                try
                {
                    tempSetupName = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("CurrentSetupMode")]);
                }
                catch (Exception)
                {

                }
                
                // The text must parse as an integer; the number is cast to CurretnSetupName as is,
                // e.g. "1" selects the member with value 1.
                GlobalVariables.SetupToLoad = (CurretnSetupName)Convert.ToInt32(tempSetupName);

                try
                {
                    tempTrialDays = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("TrialDays")]);
                    // Empty text leaves GlobalVariables.TrialDays unchanged; unparsable text
                    // throws inside the try and is ignored.
                    if (!string.IsNullOrEmpty(tempTrialDays))
                    {
                        GlobalVariables.TrialDays = Convert.ToInt32(tempTrialDays.ToLower());
                    }
                }
                catch (Exception)
                {
                        

                }
                #endregion
            }                
            // Runs in both branches, also after Shutdown was requested.
            base.OnStartup(e);

        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The setter maps a numeric code to a culture name, e.g. "1031" to "de-DE"; any other
        /// code, English's included, gives "en-US". A null value throws since Equals is called on
        /// it.
        /// </summary>
        public static string CurrentCulture
        {
            get
            {
                return _CurrentCulture;
            }
            set
            {
                if (value.Equals(GermanLanguageCode))
                {
                    _CurrentCulture = "de-DE";
                }
                else if (value.Equals(SpanishLanguageCode))
                {
                    _CurrentCulture = "es-ES";
                }
                else if (value.Equals(PortugueseLanguageCode))
                {
                    _CurrentCulture = "pt-PT";
                }
                else if (value.Equals(FrenchLanguageCode))
                {
                    _CurrentCulture = "fr-FR";
                }
                else
                {
                    _CurrentCulture = "en-US";
                }
            }
        }        

        #endregion
    }
}
