/*
 * Singleton view model for the setup window. It chooses the user control shown through
 * CurrentView, supplies product-specific texts keyed by GlobalVariables.SetupToLoad, and downloads
 * the installer files. The first instance registers itself as Current and deletes files left by an
 * earlier run. It then starts a background worker that fetches the setup file and a 32- or 64-bit
 * container through an external axel.exe process, and shows the terms view. Results pass through
 * the GlobalVariables flags IsErrorOccured and IsDownloaderCompleted and through
 * InstallationProgerssViewModel.Current.CurrentStep. That step moves to 2 when the terms are
 * passed and to 4 when registration is sent or skipped.
 */
using selriTec.TechGenie.Retail.Setup.Logging;
using selriTec.TechGenie.Retail.Setup.Utility;
using selriTec.TechGenie.Retail.Setup.Utility.BaseClasses;
using selriTec.TechGenie.Retail.Setup.Utility.Command;
using selriTec.TechGenie.Retail.Setup.Utility.ViewModels;
using selriTec.TechGenie.Retail.MelneVo.Setup.Bll;
using selriTec.TechGenie.Retail.MelneVo.Setup.UserControls;
using selriTec.TechGenie.Retail.MelneVo.Setup.UserControls.Absolute;
using selriTec.TechGenie.Retail.MelneVo.Setup.UserControls.AntiVirus;
using selriTec.TechGenie.Retail.MelneVo.Setup.UserControls.InternetSecurity;
using selriTec.TechGenie.Retail.MelneVo.Setup.UserControls.TotalSecurity;
using TechGenieSetup.UserControls.PCOptimizerPro;
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using TechGenieSetup.UserControls.TGSilver;

namespace selriTec.TechGenie.Retail.MelneVo.Setup.ViewModels
{
    /// <summary>
    /// Main view model of the setup, managing the current view
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region " Declaration "

        /// <summary>
        /// Each app setting is stored under an encrypted key, so the plain key name is encrypted to
        /// look it up and the stored value is decrypted. RegistrationUrl is the base that
        /// btnRegisterActivationClick appends its query to, and SetupUrl is the first file fetched
        /// by both download paths.
        /// </summary>
        private string RegistrationUrl = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("RegistrationUrl")]);
        private string SetupUrl = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("SetupDownLoadUrl")]);
        /// <summary>
        /// Holds the registered instance; only the constructor sets it, and only when it is still
        /// null.
        /// </summary>
        private static MainViewModel _current;
        private string _logoTitle = string.Empty;

        /// <summary>
        /// Starts as the localized installing message; the setter replaces it and notifies
        /// bindings.
        /// </summary>
        private string _installationProgressText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelInstallingTechGenie");
        private System.Windows.Controls.UserControl _CurrentView;

        #endregion

        #region " Properties "

        #region Singleton View Model
        /// <summary>
        /// Main view model for MainWindow
        /// </summary>
        public static MainViewModel Current
        {
            get
            {
                // While no instance exists, a new one is returned. Its constructor stores itself
                // in _current, so later reads return that same object.
                if (object.Equals(_current, null))
                {
                    return new MainViewModel();
                }
                return _current;
            }
        }


        #endregion

        /// <summary>
        /// Installation Progress Text
        /// </summary>
        public String InstallationProgressText
        {
            get
            {
                return _installationProgressText;
            }
            set
            {
                _installationProgressText = value;
                this.RaisePropertyChangedEvent("InstallationProgressText");
            }
        }

        private ActivationEntity _activationEntity;

        public ActivationEntity MyActivationEntity
        {
            get { return _activationEntity; }
            // Replacing the entity moves the PropertyChanged subscription from the old object to
            // the new one, so a replaced entity no longer reports here. Assigning the same
            // reference does nothing and raises no notification.
            set
            {
                if (value != _activationEntity)
                {

                    if (_activationEntity != null)
                        _activationEntity.PropertyChanged -= this.OnActivityChanged;

                    _activationEntity = value;

                    if (_activationEntity != null)
                        _activationEntity.PropertyChanged += this.OnActivityChanged;

                    this.RaisePropertyChangedEvent("MyActivationEntity");

                }
            }

        }
        private void OnActivityChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// LogoTitle
        /// </summary>
        public string LogoTitle
        {
            get
            {
                // Maps the setup being installed to a localized slogan key. A SetupToLoad value
                // not listed leaves the title empty, and TECHGENIE_SILVER and TECHGENIE_GOLD share
                // one key.
                string s = string.Empty;

                switch (GlobalVariables.SetupToLoad)
                {
                    #region MelneVo

                    case CurretnSetupName.MELNEVO_AM:
                        s = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelEnhancedSpeed");
                        break;

                    case CurretnSetupName.SPEED_AND_PERFORMANCE:
                        s = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelSpeedAndPerformance");
                        break;

                    #endregion

                    #region AntiVirus

                    case CurretnSetupName.ANTIVIRUS_AM:
                        s = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelBestOnlineSecurity");
                        break;

                    #endregion

                    #region Absolute

                    case CurretnSetupName.TECHGENIE_SILVER:
                        s = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelPCWishes");
                        break;

                    #endregion

                    #region TotalSecurity

                    case CurretnSetupName.TOTALSECURITY:
                        s = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelGetFreeFromFear");
                        break;
                    #endregion

                    #region InternetSecurity 

                    case CurretnSetupName.INTERNETSECURITY:
                        s = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelProtectionfromonlineThreats");
                        break;
                    case CurretnSetupName.TECHGENIE_GOLD:
                        s = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelPCWishes");
                        break;

                    #endregion

                }

                return s;
            }
        }


        #region Views
        /// <summary>
        /// Current view
        /// </summary>
        public System.Windows.Controls.UserControl CurrentView
        {
            get
            {
                return _CurrentView;
            }
            // Raising CurrentView is what makes the bound window swap to the new control; every
            // navigation step in this class sets it through Current.
            set { _CurrentView = value; RaisePropertyChangedEvent("CurrentView"); }
        }

        private string mainWindowBackgroundImage;
        /// <summary>
        /// MainWindowBackgroundImage
        /// </summary>
        public string MainWindowBackgroundImage
        {
            get
            {
                return mainWindowBackgroundImage;
            }
            set
            {
                mainWindowBackgroundImage = value;
                RaisePropertyChangedEvent("MainWindowBackgroundImage");
            }
        }

        #endregion

        public string ActvationText
        {
            get
            {
                // Same mapping scheme as LogoTitle with a different set of keys; an unlisted setup
                // yields an empty string.
                string ActivationText = string.Empty;

                switch (GlobalVariables.SetupToLoad)
                {
                    #region MelneVo

                    case CurretnSetupName.MELNEVO_AM:
                        ActivationText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelEmailforRegistration");
                        break;

                    case CurretnSetupName.SPEED_AND_PERFORMANCE:
                        ActivationText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelCompleteInstallation");
                        break;


                    case CurretnSetupName.ANTIVIRUS_AM:
                        ActivationText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelprovideFreeAntivirus");
                        break;

                    #endregion

                    #region Absolute

                    case CurretnSetupName.TECHGENIE_SILVER:
                        ActivationText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelTechGenieAbsolute");
                        break;

                    #endregion

                    #region TotalSecurity

                    case CurretnSetupName.TOTALSECURITY:
                        ActivationText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelTotalSecurity");
                        break;

                    #endregion

                    #region InternetSecurity

                    case CurretnSetupName.INTERNETSECURITY:
                        ActivationText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelInternetSecurity");
                        break;
                    // TECHGENIE_GOLD uses the key named for Silver, matching the TGSilverView it
                    // navigates to.
                    case CurretnSetupName.TECHGENIE_GOLD:
                        ActivationText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("MainViewModelTechGenieSilver");
                        break;
                        #endregion
                }

                return ActivationText;
            }
        }
        /// <summary>
        /// NextTermsAndConditionClick
        /// </summary>
        public ICommand NextTermsAndConditionClick
        {
            // A new command object is built on every read of this property.
            get { return new DelegateCommand(btnNextTermsAndConditionClick); }
        }

        /// <summary>
        /// SkipActivationClick
        /// </summary>
        public ICommand SkipActivationClick
        {
            get { return new DelegateCommand(btnSkipActivationClick); }
        }

        #endregion

        /// <summary>
        /// Built in the constructor with OnCanAdd as its can-execute test, so registration is
        /// enabled only while the activation entity validates. It stays null on any instance
        /// constructed after the first.
        /// </summary>
        public DelegateCommand<object> RegisterActivationClick { get; set; }

        public MainViewModel()
        {
            // Only the first instance initializes anything; a later instance keeps its field
            // defaults, with no commands and no activation entity.
            if (object.Equals(_current, null))
            {
                // Assigned before Current is read at the end of this block, so that read returns
                // this object instead of constructing another.
                _current = this;

                RegisterActivationClick = new DelegateCommand<object>(this.btnRegisterActivationClick, this.OnCanAdd);
                MyActivationEntity = new ActivationEntity();

                MainWindowBackgroundImage = @"pack://application:,,,/selriTec.TechGenie.Retail.Setup.Style;component/Images/MelneVo/MainBackgroundBlank.png";

                // Cleared before the download worker starts; bgSupportDoc_RunWorkerCompleted sets
                // it back to true.
                GlobalVariables.IsDownloaderCompleted = false;

                // Removes files from an earlier run first, so the File.Exists check in
                // downloader_Completed cannot be met by a stale setup file.
                cleanFolder();

                // The downloads block on an external process, so they run on a worker thread while
                // the terms view is shown.
                BackgroundWorker bgSupportDoc = new BackgroundWorker();
                bgSupportDoc.DoWork += new DoWorkEventHandler(bgSupportDoc_DoWork);
                bgSupportDoc.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgSupportDoc_RunWorkerCompleted);
                bgSupportDoc.RunWorkerAsync();

                Current.CurrentView = new TermsAndCondition();
            }
        }

        /// <summary>
        /// Can-execute test for RegisterActivationClick: false until an entity exists, then
        /// whatever its IsValid returns.
        /// </summary>
        private bool OnCanAdd(object arg)
        {
            if (MyActivationEntity == null) return false;
            return MyActivationEntity.IsValid();
        }


        /// <summary>
        /// CleanFolder
        /// </summary>
        private void cleanFolder()
        {
            // A failure to delete is swallowed so construction continues; the files may then still
            // exist.
            try
            {
                if (File.Exists(GlobalVariables.setUpFilePath))
                {
                    File.Delete(GlobalVariables.setUpFilePath);
                }


                if (File.Exists(GlobalVariables.TechGenieContainerName))
                {
                    File.Delete(GlobalVariables.TechGenieContainerName);
                }


            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// bgSupportDoc_DoWork, Download File and Saves in local drive
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void bgSupportDoc_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                System.Threading.Thread.Sleep(500);

                // The setup file is fetched first. If DownloadFile throws on a failed exit code,
                // the container download is skipped and control jumps to the catch.
                DownloadFile(SetupUrl, GlobalVariables.setUpFilePath);

                // The container is chosen by the bitness of the operating system, not of this
                // process. Both variants are saved to the same TechGenieContainerName path.
                if (!Environment.Is64BitOperatingSystem)
                {
                    string SetupDownloadUrlPath = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("TechGenieSetupURL_X86")]);

                    DownloadFile(SetupDownloadUrlPath, GlobalVariables.TechGenieContainerName);
                }
                else
                {
                    string SetupDownloadUrlPath = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("TechGenieSetupURL_X64")]);

                    DownloadFile(SetupDownloadUrlPath, GlobalVariables.TechGenieContainerName);
                }

            }
            catch (Exception ex)
            {

                // Failures surface only through the shared IsErrorOccured flag and the debug log.
                // The worker itself completes normally, so bgSupportDoc_RunWorkerCompleted runs
                // either way.
                GlobalVariables.IsErrorOccured = true;
                HandleException.HandleExceptionLog(System.Guid.NewGuid(), string.Empty, LoggingType.DebugLogFile, "TGInstaller", "MainView", ex);

            }
        }
        /// <summary>
        /// Download fIle method to download from server.
        /// </summary>
        public void DownloadFile()
        {
            try
            {
                // Alternative download path: it marks progress step 1, queues both files for
                // FileDownloader into setUpFolderLocation and starts them. Results arrive through
                // the three handlers below rather than as a return value.
                InstallationProgerssViewModel.Current.CurrentStep = 1;
                FileDownloader downloader = new FileDownloader();
                downloader.Completed += downloader_Completed;
                downloader.FileDownloadSucceeded += downloader_FileDownloadSucceeded;
                downloader.FileDownloadFailed += downloader_FileDownloadFailed;
                downloader.LocalDirectory = GlobalVariables.setUpFolderLocation;
                downloader.Files.Clear();
                // After the clear, the queue holds the setup file followed by one container file
                // picked by operating-system bitness.
                downloader.Files.Add(new FileDownloader.FileInfo(SetupUrl));

                if (!Environment.Is64BitOperatingSystem)
                {
                    string SetupDownloadUrlPath = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("TechGenieSetupURL_X86")]);
                    downloader.Files.Add(new FileDownloader.FileInfo(SetupDownloadUrlPath));
                }
                else
                {
                    string SetupDownloadUrlPath = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("TechGenieSetupURL_X64")]);
                    downloader.Files.Add(new FileDownloader.FileInfo(SetupDownloadUrlPath));
                }
                downloader.Start();

            }
            catch (Exception ex)
            {
                GlobalVariables.IsErrorOccured = true;
                HandleException.HandleExceptionLog(System.Guid.NewGuid(), string.Empty, LoggingType.DebugLogFile, "TGInstaller", "MainView", ex);
            }
        }

        /// <summary>
        /// Downloaded successfully method.
        /// </summary>
        /// <param name="sender">Originator of the event.</param>
        /// <param name="e">The event data.</param>
        private void downloader_FileDownloadSucceeded(object sender, EventArgs e)
        {
            // Success and failure both overwrite the same flag, so downloader_Completed sees the
            // result of whichever of these two events fired last.
            GlobalVariables.IsErrorOccured = false;
        }
        /// <summary>
        /// Downloaded failure method.
        /// </summary>
        /// <param name="sender">Originator of the event.</param>
        /// <param name="ex">The failure.</param>
        private void downloader_FileDownloadFailed(object sender, Exception ex)
        {
            GlobalVariables.IsErrorOccured = true;
        }
        /// <summary>
        /// Downloader on completed event.
        /// </summary>
        /// <param name="sender">Originator of the event.</param>
        /// <param name="e">The event data.</param>
        private void downloader_Completed(object sender, EventArgs e)
        {
            try
            {
                // Completion counts as success only when no error is flagged and the setup file is
                // on disk; the container file is not checked. Otherwise the flag is forced on and
                // a generic error is logged.
                if (!GlobalVariables.IsErrorOccured && File.Exists(GlobalVariables.setUpFilePath))
                {

                    GlobalVariables.IsDownloaderCompleted = true;
                }
                else
                {
                    GlobalVariables.IsErrorOccured = true;
                    HandleException.HandleExceptionLog(System.Guid.NewGuid(), string.Empty, LoggingType.DebugLogFile, "TGInstaller", "MainView", new Exception("Error in downloading setup"));
                }
            }
            catch (System.Exception ex)
            {
                GlobalVariables.IsErrorOccured = true;
                HandleException.HandleExceptionLog(System.Guid.NewGuid(), string.Empty, LoggingType.DebugLogFile, "TGInstaller", "MainView", ex);
            }
        }
        private void bgSupportDoc_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set whether or not the downloads failed, so callers must also check IsErrorOccured
            // to know the outcome.
            GlobalVariables.IsDownloaderCompleted = true;
        }

        /// <summary>
        /// Invoke Next Method
        /// </summary>
        public void btnNextTermsAndConditionClick()
        {
            // Moves the progress display to step 2, then shows the product view for SetupToLoad.
            // An unlisted value keeps the current view while the step still changes.
            InstallationProgerssViewModel.Current.CurrentStep = 2;
            switch (GlobalVariables.SetupToLoad)
            {
                case CurretnSetupName.MELNEVO_AM:
                    Current.CurrentView = new MelneVoView();

                    break;

                case CurretnSetupName.SPEED_AND_PERFORMANCE:
                    Current.CurrentView = new PCOptimizerProView();
                    break;

                case CurretnSetupName.TECHGENIE_SILVER:
                    Current.CurrentView = new AbsoluteView();
                    break;

                case CurretnSetupName.ANTIVIRUS_AM:
                    Current.CurrentView = new AntiVirusView();
                    break;

                case CurretnSetupName.TOTALSECURITY:
                    Current.CurrentView = new TotalSecurityView();
                    break;

                case CurretnSetupName.INTERNETSECURITY:
                    Current.CurrentView = new InternetSecurityView();
                    break;
                case CurretnSetupName.TECHGENIE_GOLD:
                    // TECHGENIE_GOLD opens TGSilverView, while TECHGENIE_SILVER opens
                    // AbsoluteView.
                    Current.CurrentView = new TGSilverView();
                    break;
            }
        }
        /// <summary>
        /// btnRegisterActivationClick sends the registration details and shows the success view
        /// </summary>
        private void btnRegisterActivationClick(object arg)
        {
            // Name and e-mail come from the user and are percent-encoded with
            // Uri.EscapeDataString; UserID and AccountID are appended as they are. The HttpGet
            // result is discarded, so the view moves on to step 4 regardless of the response.
            WebUtil.HttpGet(RegistrationUrl + "UpdateUserBasicDetail?UserID=" + GlobalVariables.UserID + "&FName=" + Uri.EscapeDataString(MyActivationEntity.UserName) + "&Email=" + Uri.EscapeDataString(MyActivationEntity.Email) + "&AccID=" + GlobalVariables.AccountID);
            InstallationProgerssViewModel.Current.CurrentStep = 4;
            Current.CurrentView = new InstallationSuccess();
        }

        /// <summary>
        /// btnSkipActivationClick
        /// </summary>
        private void btnSkipActivationClick()
        {
            // Leads to the same step 4 and success view as registering, without sending any
            // details.
            InstallationProgerssViewModel.Current.CurrentStep = 4;
            Current.CurrentView = new InstallationSuccess();
        }
        public void DownloadFile(string SourcePath, string DestinationPath)
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("axel.exe ");
            // Produces ' -n 10 -a "source" -o "destination"'. Each value is escaped so that a
            // quote or trailing backslash inside it cannot end its quoted argument early.
            startInfo.Arguments = string.Format(" -n 10 -a \"{0}\" -o \"{1}\"  ", EscapeArgument(SourcePath), EscapeArgument(DestinationPath));
            startInfo.LoadUserProfile = false;
            startInfo.UseShellExecute = false;
            process.StartInfo = startInfo;
            process.StartInfo.CreateNoWindow = true;
            // Starts axel directly with no window. WaitForExit blocks the calling thread until the
            // download ends, so callers should run this off the UI thread, as bgSupportDoc_DoWork
            // does.
            process.Start();
            process.WaitForExit();
            int exitCode = process.ExitCode;
            process.Close();
            // A non-zero exit code becomes an exception; bgSupportDoc_DoWork catches it and sets
            // IsErrorOccured.
            if (exitCode != 0)
            {
                throw new Exception("Error in downloading " + SourcePath);
            }
        }

        /// <summary>
        /// Escapes a value placed inside a quoted command line argument
        /// </summary>
        private static string EscapeArgument(string value)
        {
            // Null and empty values are returned unchanged.
            if (string.IsNullOrEmpty(value)) return value;
            // Each double quote gets a backslash, and any backslashes just before it are doubled
            // so they stay literal: a"b becomes a\"b, and a\"b becomes a\\\"b.
            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // A run of trailing backslashes is doubled because DownloadFile's closing quote
            // follows it. C:\dir\ becomes C:\dir\\, which the usual Windows command-line parsing
            // reads back as C:\dir\.
            return Regex.Replace(escaped, @"(\\+)$", "$1$1");
        }
    }
}
