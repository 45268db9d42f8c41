/*
 * Turns an exception from the exception handling block into a LogEntry and writes it with
 * Logger.Write, which sends it to the listeners of each of its categories. A CustomException has
 * its fields copied into extended properties, and its Type picks the categories. Any other
 * exception gets the same keys with empty values. The keys match the ones XmlLogFormatter reads
 * for a plain LogEntry.
 */
namespace selriTec.TechGenie.Retail.Setup.Logging
{
    #region Imports

    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Threading;
    using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging;

    #endregion

    [ConfigurationElementType(typeof(CustomHandlerData))]
    internal class CustomExceptionHandler : IExceptionHandler
    {
        /// <summary>
        /// The handler's configured attributes arrive here; none of them changes what the handler
        /// does.
        /// </summary>
        public CustomExceptionHandler(NameValueCollection ignore)
        {
        }

        /// <summary>
        /// Returns the same exception unchanged, so the configured policy alone decides whether
        /// HandleExceptionLog throws it.
        /// </summary>
        public Exception HandleException(Exception exception, Guid correlationID)
        {
            Dictionary<string, object> ex_LogEntry = null;
            LogEntry custom_LogEntry = null;
            try
            {
                ex_LogEntry = new Dictionary<string, object>();
                custom_LogEntry = new LogEntry();

                // This is an exact type test, so a subclass of CustomException takes the generic
                // branch below.
                if (exception.GetType().Equals(typeof(CustomException)))                 
                {    
                    CustomException customEx = (CustomException)exception;
                    custom_LogEntry.Severity = TraceEventType.Error;

                    // The message comes from the wrapped exception, because the six-argument
                    // CustomException constructor passes no message to its base.
                    if (customEx.InnerException != null)
                    {
                        custom_LogEntry.Message = customEx.InnerException.Message;
                    }
                    else
                    {
                        custom_LogEntry.Message = "";
                    }

                    // Type comes from LoggingType.ToString(). LoggingType.Error gives "Error", so
                    // the entry goes to both the ExceptionHandling and File categories; Warning
                    // goes to File only.
                    if (customEx.Type == "Error")
                    {
                        custom_LogEntry.Categories.Add("ExceptionHandling");
                        custom_LogEntry.Categories.Add("File");
                    }
                    else
                    {
                        custom_LogEntry.Categories.Add("File");
                    }

                    // Both branches add the same six keys, so the formatter finds each one. The
                    // dictionary is new, so none of the Adds can meet a duplicate key.
                    custom_LogEntry.ExtendedProperties = ex_LogEntry;

                    custom_LogEntry.ExtendedProperties.Add("ClientSubsCode", customEx.ClientSubsCode);
                    custom_LogEntry.ExtendedProperties.Add("LogID", customEx.LogID);
                    custom_LogEntry.ExtendedProperties.Add("Type", customEx.Type);
                    custom_LogEntry.ExtendedProperties.Add("Details", customEx.Details);
                    custom_LogEntry.ExtendedProperties.Add("Module", customEx.Module);

                    if (customEx.InnerException != null)
                    {
                        custom_LogEntry.ExtendedProperties.Add("StackTrace", customEx.InnerException.StackTrace);
                    }
                    else
                    {
                        custom_LogEntry.ExtendedProperties.Add("StackTrace", "");
                    }

                    Logger.Write(custom_LogEntry);                    
                }
                else
                {
                    // For any other exception, Guid.Empty becomes an empty LogID element in the
                    // formatter, and only the File category applies.
                    custom_LogEntry.Severity = TraceEventType.Error;
                    custom_LogEntry.Message = exception.Message;
                    custom_LogEntry.Categories.Add("File");
                    custom_LogEntry.ExtendedProperties = ex_LogEntry;
                    custom_LogEntry.ExtendedProperties.Add("ClientSubsCode", "");
                    custom_LogEntry.ExtendedProperties.Add("LogID", Guid.Empty);
                    custom_LogEntry.ExtendedProperties.Add("Type", "");
                    custom_LogEntry.ExtendedProperties.Add("Details", "");
                    custom_LogEntry.ExtendedProperties.Add("StackTrace", exception.StackTrace);
                    custom_LogEntry.ExtendedProperties.Add("Module", "");
                    Logger.Write(custom_LogEntry);
                }               
            }
            catch (ThreadAbortException)
            { }
            catch (System.Exception)
            {
                
            }
            // Both catch blocks are empty, so a failure while building or writing the entry still
            // returns the original exception. The exception is a thread abort, which the runtime
            // raises again.
            return exception;
        }
    }
}
