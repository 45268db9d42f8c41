/*
 * Drives the product setup screen of a WPF installer. It collects either an existing access code
 * or trial-registration details, sends them to a registration web service over HTTP GET and parses
 * the XML replies, then downloads and runs the setup package and launches the installed
 * application. btnInstallProductsClick must run first, since it loads the decrypted service URLs,
 * product ID and vendor into static fields that the validate, register and install paths build
 * their requests from. Long work runs on BackgroundWorker threads, and UI changes such as swapping
 * MainViewModel.Current.CurrentView or closing windows are posted back through the application
 * dispatcher. Results pass between steps through GlobalVariables (UserID, AccessCode, AccountID,
 * UserFirstName, IsErrorOccured), which the final install step reads.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using selriTec.TechGenie.Metro.Controls;
using selriTec.TechGenie.Retail.MelneVo.Setup.Bll;
using selriTec.TechGenie.Retail.MelneVo.Setup.UserControls;
using selriTec.TechGenie.Retail.Setup.Bll;
using selriTec.TechGenie.Retail.Setup.Logging;
using selriTec.TechGenie.Retail.Setup.Utility;
using selriTec.TechGenie.Retail.Setup.Utility.BaseClasses;
using selriTec.TechGenie.Retail.Setup.Utility.Command;
using selriTec.TechGenie.Retail.Setup.Utility.ViewModels;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Net;

namespace selriTec.TechGenie.Retail.MelneVo.Setup.ViewModels
{
    /// <summary>
    /// View model bound to the setup screens and their modal popups; each property setter raises
    /// change notification under the property's own name so bound controls refresh.
    /// </summary>
    public class MelneVoViewModel : ViewModelBase
    {
        /// <summary>
        /// Created anew on each validate click; its completion handler restores the button and
        /// hides the spinner.
        /// </summary>
        private BackgroundWorker bgValidate;
        /// <summary>
        /// Created anew on each registration attempt; it has no completion handler, so
        /// StartRegistering resets progress itself on every path.
        /// </summary>
        private BackgroundWorker bgRegister;
        private string _accessCode = string.Empty;
        private UserViewModel _userViewModel;
        private string _errorMessage = string.Empty;
        private Visibility _progressVisibility = Visibility.Hidden;
        private bool _isValidateButtonEnabled = true;
        private Visibility _isActivateGroupBoxVisible = Visibility.Hidden;
        /// <summary>
        /// The static initializer reads GlobalVariables.setUpFilePath once, when the type is first
        /// used, so a later change to that global is not seen here.
        /// </summary>
        private static string setUpfileName = GlobalVariables.setUpFilePath;
        /// <summary>
        /// Static state shared by every instance of this view model; in the code below these values
        /// appear only in the success log lines.
        /// </summary>
        private static string SubscriptionCode = string.Empty;
        private static string iMantraAccID = string.Empty;
        private static string iMantraSubID = string.Empty;
        private static string status = string.Empty;
        /// <summary>
        /// Loaded from encrypted app settings by btnInstallProductsClick and again by
        /// StartRegistering; sent as the SOA query parameter.
        /// </summary>
        private static string Vender = string.Empty;
        /// <summary>
        /// Download source for the setup package, used by InstallSupportDoc when the file is not on
        /// disk yet.
        /// </summary>
        private static string SetupUrl = string.Empty;
        private static string iMantraProdID = string.Empty;
        /// <summary>
        /// Base address of the registration service; each request appends a method name and query
        /// string to it, so it must be set before validating or registering.
        /// </summary>
        private static string RegistrationUrl = string.Empty;
        /// <summary>
        /// Backing fields for the two button-enabled flags that ShowProgress toggles together.
        /// </summary>
        private bool registerButtonEnabld = true;
        private bool alreadyHasAccessCode = true;
        /// <summary>
        /// Passed into the credential XML written after a successful install.
        /// </summary>
        private static string ServiceBaseURL = string.Empty;

        /// <summary>
        /// Held statically so the validate worker's error path and RegistrationSuccessOKClick can
        /// reach the open dialog and close it.
        /// </summary>
        private static AccessCodePopUp AccessCodePopUp = null;
        private static RegisterUserPopup registerUserPopUp = null;

        /// <summary>
        /// Each command getter builds a new DelegateCommand on every read, wrapping the matching
        /// handler method below.
        /// </summary>
        public ICommand ActivateClick
        {
            get
            {
                return new DelegateCommand(btnActivateClick);
            }
        }

        public ICommand ValidateClick
        {
            get
            {
                return new DelegateCommand(btnValidateClick);
            }
        }

        public ICommand CompareProductsClick
        {
            get
            {
                return new DelegateCommand(btnCompareProductsClick);
            }
        }

        public ICommand InstallProductsClick
        {
            get
            {
                return new DelegateCommand(btnInstallProductsClick);
            }
        }

        /// <summary>
        /// Starts trial registration from the user form.
        /// </summary>
        public ICommand SubmitUserInfo
        {
            get
            {
                return new DelegateCommand(RegisterUser);
            }
        }

        /// <summary>
        /// Confirms the registration success panel and closes the registration popup with a
        /// positive result.
        /// </summary>
        public ICommand btnRegistrationSuccessOKClick
        {
            get
            {
                return new DelegateCommand(RegistrationSuccessOKClick);
            }
        }

        public string AccessCode
        {
            get
            {
                return _accessCode;
            }

            set
            {
                _accessCode = value;

                RaisePropertyChangedEvent("AccessCode");
            }
        }

        public Visibility ProgressVisibility
        {
            get
            {
                return _progressVisibility;
            }

            set
            {
                _progressVisibility = value;

                RaisePropertyChangedEvent("ProgressVisibility");
            }
        }

        public bool IsValidateButtonEnabled
        {
            get
            {
                return _isValidateButtonEnabled;
            }

            set
            {
                _isValidateButtonEnabled = value;

                RaisePropertyChangedEvent("IsValidateButtonEnabled");
            }
        }

        public Visibility IsActivateGroupBoxVisible
        {
            get
            {
                return _isActivateGroupBoxVisible;
            }

            set
            {
                _isActivateGroupBoxVisible = value;

                RaisePropertyChangedEvent("IsActivateGroupBoxVisible");
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }

            set
            {
                _errorMessage = value;

                RaisePropertyChangedEvent("ErrorMessage");
            }
        }

        public UserViewModel CurrentUserViewModel
        {
            get
            {
                return _userViewModel;
            }

            set
            {
                _userViewModel = value;

                RaisePropertyChangedEvent("CurrentUserViewModel");
            }
        }

        /// <summary>
        /// Computed from GlobalVariables.TrialDays on every read and never raises change
        /// notification, so the view sees the value current at binding time; any non-zero count,
        /// negative included, shows the label.
        /// </summary>
        public Visibility TrialLabelVisibility
        {
            get
            {
                Visibility stat = Visibility.Collapsed;
                if (GlobalVariables.TrialDays != 0)
                {
                    stat = Visibility.Visible;
                }

                return stat;
            }
        }

        /// <summary>
        /// The number of trial days followed by a localized suffix; for example, TrialDays 30 gives
        /// "30" plus the "PCKVMDaysTrail" resource text.
        /// </summary>
        public string TrialLabelText
        {
            get
            {
                return (GlobalVariables.TrialDays).ToString() + ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMDaysTrail");
            }
        }

        public bool RegisterButtonEnabled
        {
            get
            {
                return registerButtonEnabld;
            }

            set
            {
                registerButtonEnabld = value;

                RaisePropertyChangedEvent("RegisterButtonEnabled");
            }
        }

        public bool AlreadyhasAccessCodeButtonEnabled
        {
            get
            {
                return alreadyHasAccessCode;
            }

            set
            {
                alreadyHasAccessCode = value;

                RaisePropertyChangedEvent("AlreadyhasAccessCodeButtonEnabled");
            }
        }

        /// <summary>
        /// Starts with an empty user form model; bgValidate_DoWork replaces it with one filled from
        /// the service reply.
        /// </summary>
        public MelneVoViewModel()
        {
            CurrentUserViewModel = new UserViewModel();
        }

        /// <summary>
        /// Opens the comparison window modally and blocks until it closes.
        /// </summary>
        public void btnCompareProductsClick()
        {
            var compareProducts = new Comparision();
            compareProducts.ShowDialog();
        }

        /// <summary>
        /// Entry point of the install flow. It moves the progress indicator to step 3, loads the
        /// service settings and then opens one or both modal popups.
        /// </summary>
        public void btnInstallProductsClick()
        {
            try
            {
                InstallationProgerssViewModel.Current.CurrentStep = 3;
                // Each setting is looked up under the Base64-encrypted form of its plain key, and
                // the stored value is decrypted; an exception at any of these steps lands in the
                // catch, which shows the error view and sets IsErrorOccured.
                Vender = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("Vender")]);
                SetupUrl = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("SetupDownLoadUrl")]);
                iMantraProdID = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("ProductID")]);
                RegistrationUrl = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("RegistrationUrl")]);
                ServiceBaseURL = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("ServiceBaseURL")]);

                // MelneVo, MelneVoExpress and any positive trial count go through the registration
                // popup first; only a true dialog result, set by RegistrationSuccessOKClick, leads
                // on to the access-code popup, while any other result ends the flow here. Other
                // setups go straight to the access-code popup.
                if (GlobalVariables.SetupToLoad == CurretnSetupName.MelneVo || GlobalVariables.SetupToLoad == CurretnSetupName.MelneVoExpress || GlobalVariables.TrialDays > 0)
                {
                    // Collapses the spinner and enables both buttons before the popup shares this
                    // view model's state.
                    ShowProgress(false);
                    registerUserPopUp = new RegisterUserPopup();
                    var result = registerUserPopUp.ShowDialog();
                    if (result.HasValue && result.Value)
                    {
                        ShowAccessCodePopup();
                    }
                }
                else
                {
                    ShowAccessCodePopup();
                }
            }
            catch (Exception ex)
            {
                // Posted through the dispatcher because the error view is a UI element that has to
                // be created on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MainViewModel.Current.CurrentView = new InstallationError();
                }));
                GlobalVariables.IsErrorOccured = true;
                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "TGInstaller", "MelneVoViewModel", ex);
            }
        }

        /// <summary>
        /// Handler with the Window Closed event signature; it opens the access-code popup and
        /// discards any exception it throws.
        /// </summary>
        private void RegisterWindowClosed(object sender, EventArgs e)
        {
            try
            {
                ShowAccessCodePopup();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the worker thread started by ShowAccessCodePopup; the access code comes from
        /// GlobalVariables, filled earlier by validation or registration.
        /// </summary>
        private void BgInstallPaid_DoWork(object sender, DoWorkEventArgs e)
        {
            InstallSupportDoc(GlobalVariables.AccessCode);
        }

        /// <summary>
        /// Runs on the UI thread after InstallSupportDoc returns; both setup kinds lead to step 4
        /// and the success view, and nothing happens when an error was flagged, since the error
        /// view has already been posted.
        /// </summary>
        private void BgInstallPaid_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!GlobalVariables.IsErrorOccured)
            {
                if (GlobalVariables.SetupToLoad == CurretnSetupName.MelneVo || GlobalVariables.SetupToLoad == CurretnSetupName.MelneVoExpress)
                {
                    InstallationProgerssViewModel.Current.CurrentStep = 4;
                    MainViewModel.Current.CurrentView = new InstallationSuccess();
                }
                else
                {
                    InstallationProgerssViewModel.Current.CurrentStep = 4;
                    MainViewModel.Current.CurrentView = new InstallationSuccess();
                }
            }
        }

        /// <summary>
        /// Creates an account without user input: it asks the service's RegisterUser method for the
        /// product and vendor, then installs with the returned access code.
        /// </summary>
        private void bgInstallModule_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string strResult = WebUtil.HttpGet(RegistrationUrl + "RegisterUser?iMantraProductID=" + iMantraProdID + "&SOA=" + Vender);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strResult);
                if (doc != null)
                {
                    XmlNode resultNode = doc.SelectSingleNode("Results");

                    // Reply children are read by position, not by name: the first is the user ID,
                    // the second the access code and the third the account ID; a reply with only
                    // one or two children throws on the index and reaches the catch.
                    if (resultNode.ChildNodes.Count > 0)
                    {
                        GlobalVariables.UserID = resultNode.ChildNodes[0].InnerText;
                        GlobalVariables.AccessCode = resultNode.ChildNodes[1].InnerText;
                        GlobalVariables.AccountID = resultNode.ChildNodes[2].InnerText;
                    }
                }

                // The access code is masked in the log text.
                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Log, "TGService", "GenerateAccessCode : Success  "
                    + ";SubscriptionCode = " + SubscriptionCode
                    + ";AccessCode=****"
                    + "; status= " + status
                    + ";iMantraAccID=" + iMantraAccID
                    + ";iMantraSubID=" + iMantraSubID);

                // An empty access code is turned into a localized exception so it takes the same
                // error path as a failed call.
                if (!string.IsNullOrEmpty(GlobalVariables.AccessCode))
                {
                    InstallSupportDoc(GlobalVariables.AccessCode);
                }
                else
                {
                    throw new Exception(ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMAccesScodeIsNull"));
                }
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MainViewModel.Current.CurrentView = new InstallationError();
                }));

                GlobalVariables.IsErrorOccured = true;
                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "TGInstaller", "MelneVoViewModel", ex);
            }
        }

        /// <summary>
        /// Same completion logic as BgInstallPaid_RunWorkerCompleted.
        /// </summary>
        private void bgInstallModule_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!GlobalVariables.IsErrorOccured)
            {
                if (GlobalVariables.SetupToLoad == CurretnSetupName.MelneVo || GlobalVariables.SetupToLoad == CurretnSetupName.MelneVoExpress)
                {
                    InstallationProgerssViewModel.Current.CurrentStep = 4;
                    MainViewModel.Current.CurrentView = new InstallationSuccess();
                }
                else
                {
                    InstallationProgerssViewModel.Current.CurrentStep = 4;
                    MainViewModel.Current.CurrentView = new InstallationSuccess();
                }
            }
        }

        /// <summary>
        /// Blocking install sequence for a worker thread: make sure the setup file exists, wait for
        /// the downloader flag, run the setup with retries, rerun it once if the product is still
        /// not detected, install the container package, write credentials, launch the app and shut
        /// the installer down. Any exception not handled by the inner retry logic shows the error
        /// view and sets IsErrorOccured.
        /// </summary>
        private void InstallSupportDoc(string accessCode)
        {
            try
            {
                Thread.Sleep(2000);
                Process processSupport = new Process();
                Process processTechgenie = new Process();
                //if downloading is not completed need to download
                if (!File.Exists(setUpfileName))
                {
                    // Synchronous download from SetupUrl to the same path that is later run as the
                    // setup.
                    using (WebClient webClient = new WebClient())
                    {
                        webClient.DownloadFile(new Uri(SetupUrl), setUpfileName);
                    }
                    // Polls every 5 seconds until the file is visible on disk.
                    while (!File.Exists(setUpfileName))
                    {
                        Thread.Sleep(5000);
                    }
                }
                // Blocks, polling every 5 seconds, until GlobalVariables.IsDownloaderCompleted
                // becomes true; while it stays false this thread keeps waiting.
                while (!GlobalVariables.IsDownloaderCompleted)
                {
                    Thread.Sleep(5000);
                }

                // Retry loop: a failed start or wait is logged, a process that is still running is
                // killed, and the run repeats after 5 seconds. Failures at counter 0, 1 and 2
                // raise it to 1, 2 and 3 and retry; a fourth failure sees counter == 3 and leaves,
                // so there are at most four attempts. A success leaves at the break after Close.
                int counter = 0;
                while (true)
                {
                    try
                    {
                        processSupport = new Process();
                        processSupport.StartInfo.FileName = setUpfileName;
                        processSupport.StartInfo.CreateNoWindow = true;
                        processSupport.StartInfo.UseShellExecute = false;
                        // The single argument is "/D=C:\SILENT\" followed by the access code; for
                        // example, code ABC gives /D=C:\SILENT\ABC.
                        processSupport.StartInfo.Arguments = string.Format(@"/D=C:\SILENT\" + accessCode);
                        processSupport.Start();
                        // Waits for the setup process to finish so the install check below sees
                        // its result.
                        processSupport.WaitForExit();
                        processSupport.Close();
                        break;
                    }
                    catch (Exception)
                    {
                        HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Log, "TGService", "Install Support Dock : fail");
                        try
                        {
                            // Kill is attempted only on a process that is still running; an
                            // exception there is ignored so the retry can go on.
                            if (!ReferenceEquals(processSupport, null) && !processSupport.HasExited)
                            {
                                processSupport.Kill();
                            }
                        }
                        catch (Exception)
                        {
                        }

                        if (counter < 3)
                        {
                            counter++;
                            Thread.Sleep(5000);
                            continue;
                        }
                        else if (counter == 3)
                        {
                            break;
                        }
                    }
                }

                // This local hides the static status field for the rest of the method. When the
                // product is not found, the setup runs one more time without retry handling, so a
                // failure there goes to the outer catch.
                bool status = CommonHelper.IsTechGenieInstalled();
                if (!status)
                {
                    Thread.Sleep(2000);
                    processSupport = new Process();
                    processSupport.StartInfo.FileName = setUpfileName;
                    processSupport.StartInfo.CreateNoWindow = true;
                    processSupport.StartInfo.UseShellExecute = false;
                    processSupport.StartInfo.Arguments = string.Format(@"/D=C:\SILENT\" + accessCode);

                    processSupport.Start();
                    processSupport.WaitForExit();
                    processSupport.Close();
                }

                // IsErrorOccured is a global flag; if any earlier step set it, only the error view
                // is shown and nothing further runs.
                if (GlobalVariables.IsErrorOccured)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            MainViewModel.Current.CurrentView = new InstallationError();
                        }));
                }
                else
                {
                    // The container MSI is installed only when the first check found the product;
                    // a second setup run in the branch above does not lead to it.
                    if (status)
                    {
                        HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Log, "TGService"
                           , "Installing Techgenie Container");
                        processTechgenie = new Process();
                        ProcessStartInfo pInfo = new ProcessStartInfo("msiexec");
                        // Quiet, machine-wide install of the package named by
                        // GlobalVariables.TechGenieContainerName; WaitForExit keeps the later
                        // steps behind it.
                        pInfo.Arguments = string.Format("/qb /i \"{0}\" /quiet ALLUSERS=1", GlobalVariables.TechGenieContainerName);
                        pInfo.LoadUserProfile = false;
                        pInfo.UseShellExecute = false;
                        processTechgenie.StartInfo = pInfo;
                        processTechgenie.StartInfo.CreateNoWindow = true;
                        processTechgenie.Start();
                        processTechgenie.WaitForExit();
                        processTechgenie.Close();
                        HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Log, "TGService"
                          , "Container installed successfully");
                    }

                    // Written whether or not the container step ran, using the IDs and access code
                    // held in GlobalVariables.
                    AppInfra.CreateUserCredentialXMLRetail(GlobalVariables.UserID, GlobalVariables.AccessCode, ServiceBaseURL, "true", GlobalVariables.UserFirstName);

                    // The app is launched only if its executable exists; a failed start is written
                    // to the console and does not stop the shutdown below.
                    if (File.Exists(GlobalVariables.TechGenieAppPath))
                    {
                        Process pro = new Process();

                        try
                        {
                            pro.StartInfo.UseShellExecute = false;
                            pro.StartInfo.FileName = GlobalVariables.TechGenieAppPath;

                            pro.StartInfo.WorkingDirectory = GlobalVariables.TechGenieAppWorkinDirectory;
                            pro.StartInfo.CreateNoWindow = true;

                            pro.Start();                          
                        }
                        catch (Exception e1)
                        {
                            Console.WriteLine(e1.Message);
                        }
                    }
                    // Shows a wait message, pauses six seconds, then posts Shutdown to the UI
                    // thread, which ends the installer.
                    MainViewModel.Current.InstallationProgressText = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMPleaseWaitWhileThedownload");
                    Thread.Sleep(6000);
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            Application.Current.Shutdown();
                        }));
                }
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MainViewModel.Current.CurrentView = new InstallationError();
                }));
                GlobalVariables.IsErrorOccured = true;
                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "TGInstaller", "MelneVoViewModel", ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread: it clears the old error, disables the button, hides the
        /// activation group and shows the spinner, then checks the code on a fresh worker.
        /// </summary>
        public void btnValidateClick()
        {
            ErrorMessage = string.Empty;
            IsValidateButtonEnabled = false;
            IsActivateGroupBoxVisible = Visibility.Hidden;
            ProgressVisibility = Visibility.Visible;

            bgValidate = new BackgroundWorker();
            bgValidate.DoWork += new DoWorkEventHandler(bgValidate_DoWork);
            bgValidate.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgValidate_RunWorkerCompleted);
            bgValidate.RunWorkerAsync();
        }

        private void bgValidate_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Returning early still fires RunWorkerCompleted, which re-enables the button and
                // hides the spinner.
                if (string.IsNullOrEmpty(AccessCode))
                {
                    ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMAccessCodecannotbeleftblank");
                    return;
                }

                // The access code is URL-escaped; the product ID is inserted as loaded from
                // settings.
                string strResult = WebUtil.HttpGet(RegistrationUrl + "RegisterUserWithAccessCode?AccessCode=" + Uri.EscapeDataString(AccessCode) + "&ProductID=" + iMantraProdID);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strResult);
                if (doc != null)
                {
                    XmlNode resultNode = doc.SelectSingleNode("Results");
                    // An empty Results element is reported as a server problem, a StatusCode other
                    // than "E000" as an invalid code, and a LockStatus other than bool.FalseString
                    // ("False") as a locked code. Only an accepted, unlocked code fills the form
                    // and GlobalVariables; a missing element named below throws and reaches the
                    // catch.
                    if (resultNode.HasChildNodes)
                    {
                        string statusCode = resultNode["StatusCode"].InnerText;

                        if (statusCode == "E000")
                        {
                            string lockStatus = resultNode["LockStatus"].InnerText;

                            if (lockStatus == bool.FalseString)
                            {
                                IsActivateGroupBoxVisible = Visibility.Visible;

                                // Replacing the bound UserViewModel raises CurrentUserViewModel,
                                // so the form rebinds to the filled values.
                                CurrentUserViewModel = new UserViewModel();

                                CurrentUserViewModel.Salutation = resultNode["Salutation"].InnerText;
                                CurrentUserViewModel.UserFirstName = resultNode["FName"].InnerText;
                                CurrentUserViewModel.UserLastName = resultNode["LName"].InnerText;
                                CurrentUserViewModel.UserEmail = resultNode["Email"].InnerText;

                                string phone = resultNode["PhoneNo"].InnerText;
                                // Splits a phone number of at least ten characters into 3-3-4
                                // parts; for example, 5550001234 gives 555, 000 and 1234.
                                // Characters past the tenth are dropped, and shorter values leave
                                // the parts unset.
                                if (phone.Length >= 10)
                                {
                                    CurrentUserViewModel.UserPH1 = phone.Substring(0, 3);
                                    CurrentUserViewModel.UserPH2 = phone.Substring(3, 3);
                                    CurrentUserViewModel.UserPH3 = phone.Substring(6, 4);
                                }

                                GlobalVariables.UserID = resultNode["UserID"].InnerText;
                                // The typed code is kept, not a value from the reply, and later
                                // becomes the setup argument in InstallSupportDoc.
                                GlobalVariables.AccessCode = AccessCode;
                                GlobalVariables.AccountID = resultNode["AccID"].InnerText;
                                GlobalVariables.UserFirstName = CurrentUserViewModel.UserFirstName;
                            }
                            else
                            {
                                ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMTheEnteredAccessCodeLocked");
                            }
                        }
                        else
                        {
                            ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMReenterValidAccessCode");
                        }
                    }
                    else
                    {
                        ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMIssuseWithServerPlease");
                    }
                }
                else
                {
                    ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMIssuseWithServerPlease");
                }
            }
            catch (Exception ex)
            {
                // On any exception, the error view replaces the current view and the access-code
                // popup, if one was opened, is closed; both happen on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MainViewModel.Current.CurrentView = new InstallationError();
                    if (!ReferenceEquals(AccessCodePopUp, null))
                    {
                        AccessCodePopUp.Close();
                    }
                }));
                GlobalVariables.IsErrorOccured = true;
                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "TGInstaller", "MelneVoViewModel", ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread after every validate attempt, whether it succeeded or not.
        /// </summary>
        private void bgValidate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsValidateButtonEnabled = true;
            ProgressVisibility = Visibility.Hidden;
        }

        public void btnActivateClick()
        {
        }

        ///Registration
        public void RegisterUser()
        {
            // Clears the previous error and starts StartRegistering on a new worker; this catch
            // covers only failures to start the worker, since errors inside the worker are handled
            // there.
            ErrorMessage = string.Empty;

            try
            {
                ShowProgress(true);

                bgRegister = new BackgroundWorker();
                bgRegister.DoWork += new DoWorkEventHandler(StartRegistering);

                bgRegister.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                ShowProgress(false);
                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "RegisterUser", "MelneVoViewModel", ex);
                ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMTheUserRegistrationFaileds");
            }
        }

        /// <summary>
        /// Setting DialogResult to true makes the modal ShowDialog in btnInstallProductsClick
        /// return true, which opens the access-code popup next. The log entry after the try is
        /// written on both the success and failure paths, at Error level.
        /// </summary>
        public void RegistrationSuccessOKClick()
        {
            try
            {
                if (!ReferenceEquals(registerUserPopUp, null))
                {
                    registerUserPopUp.DialogResult = true;
                    registerUserPopUp.Close();
                }
            }
            catch (Exception ex)
            {
                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "RegisterUser", "MelneVoViewModel", ex);
                ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMTheUserRegistrationFaileds");
            }
            HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "RegisterUser", "MelneVoViewModel", new Exception("The User registration process ended"));
        }

        /// <summary>
        /// true shows the spinner and disables both buttons; false collapses the spinner and
        /// enables them.
        /// </summary>
        private void ShowProgress(bool inProgress)
        {
            ProgressVisibility = inProgress ? Visibility.Visible : Visibility.Collapsed;
            AlreadyhasAccessCodeButtonEnabled = !inProgress;
            RegisterButtonEnabled = !inProgress;
        }

        /// <summary>
        /// Worker body for registration: it validates the form, calls the service's
        /// RegisterUserForTrial method and stores the returned IDs and access code in
        /// GlobalVariables. Every failing path logs, sets a localized ErrorMessage and calls
        /// ShowProgress(false) itself, because bgRegister has no completion handler.
        /// </summary>
        private void StartRegistering(object sender, DoWorkEventArgs e)
        {
            string validation = string.Empty;
            string XMLResults = string.Empty;

            try
            {
                validation = ValidateUserInfo();
                if (string.IsNullOrEmpty(validation))
                {
                    Vender = CryptoHelper.DecryptBase64(ConfigurationSettings.AppSettings[CryptoHelper.EncryptBase64("Vender")]);
                    // A blank first or last name is replaced by a fixed placeholder and a blank
                    // phone by an empty value; other fields are URL-escaped. The email is escaped
                    // without a null check, relying on ValidateUserInfo having rejected an empty
                    // email.
                    string url = RegistrationUrl + string.Format("RegisterUserForTrial?iMantraProductID={0}&FName={1}&LName={2}&Email={3}&PhoneNo={4}&SOA={5}",
                                                                    iMantraProdID,
                                                                    string.IsNullOrEmpty(CurrentUserViewModel.UserFirstName) ? "ChangeMEF" : Uri.EscapeDataString(CurrentUserViewModel.UserFirstName),
                                                                    string.IsNullOrEmpty(CurrentUserViewModel.UserLastName) ? "ChangeMEL" : Uri.EscapeDataString(CurrentUserViewModel.UserLastName),
                                                                    Uri.EscapeDataString(CurrentUserViewModel.UserEmail),
                                                                    string.IsNullOrEmpty(CurrentUserViewModel.UserPhoneNumber) ? "" : Uri.EscapeDataString(CurrentUserViewModel.UserPhoneNumber),
                                                                    Vender);

                    XMLResults = WebUtil.HttpGet(url);
                    // An empty reply is treated as a failed call.
                    if (string.IsNullOrEmpty(XMLResults))
                    {
                        HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "StartRegistering :Service call", "MelneVoViewModel", new Exception("The invocation of the service was failed."));
                        ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMTheUserRegistrationProcess");
                        ShowProgress(false);
                    }
                    else
                    {
                        XmlDocument xDocForRegisterPC = new XmlDocument();
                        // A parse failure is logged and turned into a null document, so it falls
                        // into the xml-parsing-failed branch instead of the outer catch.
                        try
                        {
                            xDocForRegisterPC.LoadXml(XMLResults);
                        }
                        catch (Exception xmlEx)
                        {
                            HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "StartRegistering :XML Loading", "MelneVoViewModel", xmlEx);
                            xDocForRegisterPC = null;
                        }

                        if (xDocForRegisterPC != null)
                        {
                            XmlNode resultNode = xDocForRegisterPC.SelectSingleNode("Results");
                            // Here reply fields are read by name; a missing UserID, AccessCode or
                            // AccID element throws and lands in the outer catch.
                            if (resultNode.ChildNodes.Count > 0)
                            {
                                GlobalVariables.UserID = resultNode["UserID"].InnerText;
                                GlobalVariables.AccessCode = resultNode["AccessCode"].InnerText;
                                GlobalVariables.AccountID = resultNode["AccID"].InnerText;
                                GlobalVariables.UserFirstName = CurrentUserViewModel.UserFirstName;

                                // A reply without an access code counts as a failure even though
                                // the call itself succeeded.
                                if (!string.IsNullOrEmpty(GlobalVariables.AccessCode))
                                {

                                    // The success log and the switch from the form grid to the
                                    // success grid run on the UI thread through the dispatcher.
                                    Dispatcher dispactcher = Application.Current.Dispatcher;

                                    Action action = () =>
                                    {
                                        HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Log, "StartRegistering", "GenerateAccessCode : Success  "
                     + ";SubscriptionCode = " + SubscriptionCode
                     + ";AccessCode=****"
                     + "; status= " + status
                     + ";iMantraAccID=" + iMantraAccID
                     + ";iMantraSubID=" + iMantraSubID);
                                        ShowProgress(false);
                                        CurrentUserViewModel.GridRegistrationVisibility = Visibility.Collapsed;
                                        CurrentUserViewModel.GridRegistrationSucccessVisibility = Visibility.Visible;
                                    };

                                    dispactcher.BeginInvoke(action);
                                }
                                else
                                {
                                    HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "StartRegistering:Service Call", "MelneVoViewModel", new Exception("The invocation of the service was successful,but the service did not return the required access code."));
                                    ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMTheUserRegistrationProcess");
                                    ShowProgress(false);
                                }
                            }
                            else
                            {
                                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "StartRegistering:Service Call", "MelneVoViewModel", new Exception("The invocation of the service was successful,but the service returned no results."));
                                ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMTheUserRegistrationProcess");
                                ShowProgress(false);
                            }
                        }
                        else
                        {
                            HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "StartRegistering:Service Call", "MelneVoViewModel", new Exception("The invocation of the service was successful,but the xml parsing failed."));
                            ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMTheUserRegistrationProcess");
                            ShowProgress(false);
                        }
                    }
                }
                else
                {
                    // Validation failures show the returned message itself rather than a generic
                    // registration error.
                    ShowProgress(false);
                    ErrorMessage = validation;
                    HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "RegisterUser", "MelneVoViewModel", new Exception("The validation process failed."));
                }
            }
            catch (Exception ex)
            {
                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "StartRegistering", "MelneVoViewModel", ex);
                ErrorMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMTheUserRegistrationProcess");
                ShowProgress(false);
            }
        }

        /// <summary>
        /// Returns an empty string when the form passes and a localized message otherwise; callers
        /// treat any non-empty result as failure. The email must be non-empty and pass
        /// CommonHelper.IsValidEmailAddress, and an exception from either check yields the generic
        /// validation-failed message.
        /// </summary>
        private String ValidateUserInfo()
        {
            string statusMessage = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(CurrentUserViewModel.UserEmail))
                {
                    statusMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMUserEmailCannotLeftBlank");
                }
                else if (!CommonHelper.IsValidEmailAddress(CurrentUserViewModel.UserEmail))
                {
                    statusMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMEmailInvalidFormat");
                }
            }
            catch (Exception)
            {
                statusMessage = ViewModelLocator.LocalizationManagerVMStatic.GetLocaleResourceString("PCKVMTheValidationprocesfailed");
            }
            return statusMessage;
        }

        /// <summary>
        /// Opens the access-code dialog modally. A true result switches to the install progress
        /// view and starts InstallSupportDoc on a new worker, with completion handled by
        /// BgInstallPaid_RunWorkerCompleted; a false or null result leaves the current view as it
        /// is.
        /// </summary>
        private void ShowAccessCodePopup()
        {
            try
            {
                AccessCodePopUp = new AccessCodePopUp();
                var result = AccessCodePopUp.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    MainViewModel.Current.CurrentView = new MelneVoInstallProgress();
                    BackgroundWorker bgInstallPaid = new BackgroundWorker();
                    bgInstallPaid.DoWork += new DoWorkEventHandler(BgInstallPaid_DoWork);
                    bgInstallPaid.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BgInstallPaid_RunWorkerCompleted);
                    bgInstallPaid.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Callers here run on the UI thread, so the error view is set directly, without
                // the dispatcher.
                MainViewModel.Current.CurrentView = new InstallationError();
                GlobalVariables.IsErrorOccured = true;
                HandleException.HandleExceptionLog(Guid.NewGuid(), string.Empty, LoggingType.Error, "TGInstaller", "MelneVoViewModel", ex);
            }
        }
    }
}
