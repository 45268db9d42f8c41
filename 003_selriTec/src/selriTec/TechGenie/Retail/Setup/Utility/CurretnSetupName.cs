namespace selriTec.TechGenie.Retail.Setup.Utility
{
    /// <summary>
    /// The setup editions; the CurrentSetupMode setting holds the number of one of them.
    /// </summary>
    public enum CurretnSetupName
    {
        TechGenieNormal, MELNEVO_AM, SPEED_AND_PERFORMANCE, ANTIVIRUS_AM, TECHGENIE_SILVER, TOTALSECURITY, INTERNETSECURITY, TECHGENIE_GOLD,
        MelneVo, MelneVoExpress, FreePCOptimizr, TGFreeAntiVirus, TGAbsolute, TGTotalSecurity, TGInternetSecurity, TGTSilver
    }
}
