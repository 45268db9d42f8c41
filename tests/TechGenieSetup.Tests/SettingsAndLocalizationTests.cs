/*
 * Checks the program's encoded configuration and its text lookups. A Base64 round trip must return
 * the input, and the setup edition is read from an app setting whose key and value are both
 * encoded. It also checks that an unsupported language falls back to neutral strings and that the
 * success screen shows the welcome text for the edition set in GlobalVariables.
 */
using System;
using System.Configuration;
using selriTec.TechGenie.Retail.MelneVo.Setup.Bll;
using selriTec.TechGenie.Retail.MelneVo.Setup.ViewModels;
using selriTec.TechGenie.Retail.Setup.Utility;
using selriTec.TechGenie.Retail.Setup.Utility.ViewModels;
using Xunit;

namespace TechGenieSetup.Tests
{
    /// <summary>
    /// The encoded settings, the localized strings and the success screen's text.
    /// </summary>
    public class SettingsAndLocalizationTests
    {
        [Fact]
        public void CryptoHelperRoundTripsTextAndReadsTheEditionFromAppConfig()
        {
            const string text = "Grüße aus Köln, 東京";
            // The non-ASCII text shows that the round trip keeps characters beyond ASCII intact.
            Assert.Equal(text, CryptoHelper.DecryptBase64(CryptoHelper.EncryptBase64(text)));

            // As App.OnStartup reads it.
            string setupName = CryptoHelper.DecryptBase64(ConfigurationManager.AppSettings[CryptoHelper.EncryptBase64("CurrentSetupMode")]);
            // The decoded value is number text, which is converted to the edition enum, here 1.
            Assert.Equal("1", setupName);
            Assert.Equal(CurretnSetupName.MELNEVO_AM, (CurretnSetupName)Convert.ToInt32(setupName));

            // A setting that is missing reads as empty.
            Assert.Equal(string.Empty, CryptoHelper.DecryptBase64(ConfigurationManager.AppSettings[CryptoHelper.EncryptBase64("NoSuchSetting")]));
        }

        [Fact]
        public void ALanguageWithoutItsOwnResourcesGetsTheNeutralText()
        {
            ViewModelLocator.LocalizationManagerVMStatic.SetCurrentCultureLanguage("de-DE");
            // de-DE has no resources of its own, so the neutral string comes back, spelled exactly
            // as the resource has it.
            Assert.Equal("days trail", ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMDaysTrail"));
        }

        [Fact]
        public void WelcomeTextIsTheCongratulationOfTheEditionTheSettingNames()
        {
            // As App.OnStartup makes it from the setting's text.
            GlobalVariables.SetupToLoad = (CurretnSetupName)Convert.ToInt32("4");
            // The view model reads the edition from the static GlobalVariables.SetupToLoad, so
            // that value must be assigned before the view model is constructed.
            Assert.Equal("Congratulations to you, You got a great security, backup and optimization product!", new InstallationSuccessfulViewModel().WelcomeText);

            GlobalVariables.SetupToLoad = (CurretnSetupName)Convert.ToInt32("9");
            // The number 9 matches no edition with a welcome text, and the view model then gives
            // an empty string instead of throwing.
            Assert.Equal(string.Empty, new InstallationSuccessfulViewModel().WelcomeText);
        }
    }
}
