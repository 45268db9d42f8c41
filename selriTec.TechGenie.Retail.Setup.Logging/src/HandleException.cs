namespace selriTec.TechGenie.Retail.Setup.Logging
{
    #region Imports

    using System;
    using selriTec.TechGenie.Retail.Setup.Utility;
    using System.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

    #endregion

    public class HandleException
    {
        #region Member variables

        private static bool m_isLogFilePathSet = false;
        #endregion
        #region Public functions

        /// <summary>
        /// Creates the exception log.
        /// </summary>
        /// <param name="MessageId">The message id.</param>
        /// <param name="SubscriptionCode">The subscription code.</param>
        /// <param name="type">The type.</param>
        /// <param name="MessageDetails">The details.</param>
        /// <param name="Module">The module.</param>
        /// <param name="inner_exception">The inner_exception.</param>
        public static void HandleExceptionLog(Guid MessageId, string SubscriptionCode, LoggingType type, string MessageDetails, string Module, Exception inner_exception = null)
        {
            if (!m_isLogFilePathSet)
            {
                SetLogFilePaths();
            }

            // The type is stored as its enum name, so the handler's check against "Error" depends
            // on the LoggingType member names staying unchanged.
            CustomException custom_obj = new CustomException(MessageId, SubscriptionCode, type.ToString(), MessageDetails, Module, inner_exception);
            
            // The "SL" policy name must match a policy in the exception handling configuration;
            // when the policy asks for a rethrow, the wrapped CustomException is thrown to the
            // caller instead of the original exception.
            if (ExceptionPolicy.HandleException(custom_obj, "SL"))
            {
                throw custom_obj;
            }
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Sets the log file paths based on Common Data
        /// </summary>
        private static void SetLogFilePaths()
        {
            LoggingSettings loggingsettings;
            RollingFlatFileTraceListenerData log_obj;

            // Any configuration failure is swallowed, so logging continues with the file names set
            // in the configuration file.
            try
            {
                System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                
                loggingsettings = (LoggingSettings)config.GetSection("loggingConfiguration");

                log_obj = loggingsettings.TraceListeners.Get("Rolling Flat File Trace Listener") as RollingFlatFileTraceListenerData;

                // The flat file listener is pointed at an .xml file named by today's date, for
                // example 03-07-2024.xml under the TechGenie folder in common application data.
                log_obj.FileName = CommonUtility.CommonAppDataPath() + "\\TechGenie\\" + ConfigurationManager.AppSettings["LogFilePath"] + "\\" + DateTime.Now.Date.ToString("MM-dd-yyyy") + ".xml";
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("loggingConfiguration");
                // Set only after every lookup, the path assignment and the save have succeeded; any
                // failure above leaves it false.
                m_isLogFilePathSet = true;
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
