/*
 * Supplies the localized text shown after a successful setup. It picks a resource key from the
 * setup variant held in GlobalVariables.SetupToLoad and looks that key up through the shared
 * localization manager on ViewModelLocator. The text is worked out again on every read and nothing
 * is stored in the view model, so each read repeats the lookup against the current variant.
 */
using System.Windows;
using selriTec.TechGenie.Retail.Setup.Utility;
using selriTec.TechGenie.Retail.Setup.Utility.BaseClasses;
using selriTec.TechGenie.Retail.Setup.Utility.ViewModels;
namespace selriTec.TechGenie.Retail.MelneVo.Setup.ViewModels
{
    public class InstallationSuccessfulViewModel : ViewModelBase
    {
        #region GetterProperties

        /// <summary>
        /// This is for Welcome Text line 1
        /// </summary>
        public string WelcomeText
        {
            get
            {
                // Starts empty so that a setup variant with no matching case below yields an empty
                // string.
                string welcomeText = string.Empty;
                // Each listed variant maps to exactly one resource key; for example, TGAbsolute
                // reads the string stored under InsSuccessfulVMTGAbsolute.
                switch (GlobalVariables.SetupToLoad)
                {
                    case CurretnSetupName.FreePCOptimizr:
                        welcomeText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("InsSuccessfulVMTechGenieFreePCOpt");
                        break;
                    case CurretnSetupName.TechGenieNormal:
                        welcomeText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("InsSuccessfulVMCommand");
                        break;
                    case CurretnSetupName.TGFreeAntiVirus:
                        welcomeText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("InsSuccessfulVMFreeAntiviruscmd");
                        break;
                    case CurretnSetupName.TGAbsolute:
                        welcomeText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("InsSuccessfulVMTGAbsolute");
                        break;
                    case CurretnSetupName.TGTotalSecurity:
                        welcomeText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("InsSuccessfulVMTGTotalSecurity");
                        break;
                    case CurretnSetupName.TGInternetSecurity:
                        welcomeText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("InsSuccessfulVMTGInternetSecurity");
                        break;
                    case CurretnSetupName.TGTSilver:
                        welcomeText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("InsSuccessfulVMTGSilver");
                        break;
                }


                // Whatever the localization manager returned for the chosen key is passed on as it
                // stands.
                return welcomeText;
            }
        }
        #endregion

    }
}
