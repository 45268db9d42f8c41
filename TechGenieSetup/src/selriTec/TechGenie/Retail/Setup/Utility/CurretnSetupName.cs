namespace selriTec.TechGenie.Retail.Setup.Utility
{
    /// <summary>
    /// The setup editions; the CurrentSetupMode setting holds the number of one of them.
    /// The second names, used by the success screen and the registration rule, are aliases of
    /// the same numbers.
    /// </summary>
    public enum CurretnSetupName
    {
        MELNEVO_AM = 1, SPEED_AND_PERFORMANCE = 2, ANTIVIRUS_AM = 3, TECHGENIE_SILVER = 4, TOTALSECURITY = 5, INTERNETSECURITY = 6, TECHGENIE_GOLD = 7,
        TechGenieNormal = MELNEVO_AM, MelneVo = MELNEVO_AM,
        FreePCOptimizr = SPEED_AND_PERFORMANCE, MelneVoExpress = SPEED_AND_PERFORMANCE,
        TGFreeAntiVirus = ANTIVIRUS_AM, TGAbsolute = TECHGENIE_SILVER, TGTotalSecurity = TOTALSECURITY,
        TGInternetSecurity = INTERNETSECURITY, TGTSilver = TECHGENIE_GOLD
    }
}
