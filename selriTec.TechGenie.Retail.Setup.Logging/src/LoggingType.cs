/*
 * Kinds of log entry; only Error adds the ExceptionHandling category.
 */
namespace selriTec.TechGenie.Retail.Setup.Utility
{
    public enum LoggingType
    {
        Error, Info, Warning, Delete, Log, DebugLogFile
    }
}
