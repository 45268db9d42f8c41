using System;
using System.IO;
using System.Windows;

namespace selriTec.TechGenie.Retail.Setup.Utility
{
    /// <summary>
    /// State shared by the setup's screens and steps. WPF is read only inside getters, so the class
    /// loads where WPF does not exist.
    /// </summary>
    public static class GlobalVariables
    {
        #region Setup

        public static string CurrentCulture { get; set; }

        public static CurretnSetupName SetupToLoad { get; set; }

        public static int TrialDays { get; set; }

        /// <summary>
        /// Height of a square tile; wide tiles are two tiles and a 10-unit gap.
        /// </summary>
        public static double TileHeight { get; } = 100;

        public static double ScreenHeight
        {
            get { return SystemParameters.MaximizedPrimaryScreenHeight; }
        }

        #endregion

        #region Download and install

        public static bool IsDownloaderCompleted { get; set; }

        public static bool IsErrorOccured { get; set; }

        public static readonly string setUpFolderLocation = Path.GetTempPath();

        /// <summary>
        /// The support setup, under the file name its download URL ends with.
        /// </summary>
        public static readonly string setUpFilePath = Path.Combine(setUpFolderLocation, "TechGenieSupport.exe");

        /// <summary>
        /// The TechGenie container package, under the file name its download URL ends with.
        /// </summary>
        public static readonly string TechGenieContainerName = Path.Combine(setUpFolderLocation, "TechGenie.msi");

        public static readonly string TechGenieAppWorkinDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "TechGenie");

        public static readonly string TechGenieAppPath = Path.Combine(TechGenieAppWorkinDirectory, "TechGenie.exe");

        #endregion

        #region User

        public static string UserID { get; set; }

        public static string AccessCode { get; set; }

        public static string AccountID { get; set; }

        public static string UserFirstName { get; set; }

        #endregion
    }
}
