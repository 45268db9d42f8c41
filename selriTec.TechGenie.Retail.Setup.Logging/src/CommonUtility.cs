namespace selriTec.TechGenie.Retail.Setup.Logging
{
    using System;

    /// <summary>
    /// Class CommonUtility - common helper functions.
    /// </summary>
    public class CommonUtility
    {        
        /// <summary>
        /// Returns Common Application Data path
        /// </summary>
        public static string CommonAppDataPath()
        {
            // The shared machine-wide data folder, so every user's runs write to the same log
            // location.
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        } 
    }
}
