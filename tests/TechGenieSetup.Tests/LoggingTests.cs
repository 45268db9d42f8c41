using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using selriTec.TechGenie.Retail.Setup.Logging;
using selriTec.TechGenie.Retail.Setup.Utility;
using Xunit;

// Mono's configuration system is not safe to start from several threads at once: a test that
// read a section could later be handed another copy of it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TechGenieSetup.Tests
{
    /// <summary>
    /// HandleExceptionLog through policy "SL", the custom handler, Logger.Write and the XML
    /// formatter into the files that the program's App.config names.
    /// </summary>
    public class LoggingTests
    {
        /// <summary>
        /// The file of the listener, as the configuration file that HandleException saves names it.
        /// </summary>
        private static string ListenerFile(string listenerName)
        {
            LoggingSettings settings = (LoggingSettings)ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).GetSection("loggingConfiguration");
            return settings.TraceListeners.Get(listenerName).FileName;
        }

        /// <summary>
        /// The MessageLOG element of the entry with this LogID, or null.
        /// </summary>
        private static XElement FindEntry(string path, Guid logId)
        {
            path = Path.GetFullPath(path);
            if (!File.Exists(path))
            {
                return null;
            }
            return File.ReadAllLines(path)
                .Where(line => line.Contains(logId.ToString()))
                .Select(line => XElement.Parse(line))
                .SingleOrDefault();
        }

        [Fact]
        public void ErrorEntryGoesToTheDatedFileAndTheExceptionLog()
        {
            Guid logId = Guid.NewGuid();
            HandleException.HandleExceptionLog(logId, "SUB1", LoggingType.Error, "Download failed", "MainView", new InvalidOperationException("inner <failure> & more"));

            string datedFile = ListenerFile("Rolling Flat File Trace Listener");
            Assert.EndsWith(DateTime.Now.ToString("MM-dd-yyyy") + ".xml", datedFile);
            XElement entry = FindEntry(datedFile, logId);
            Assert.Equal("MessageLOG", entry.Name.LocalName);
            Assert.Equal("inner <failure> & more", (string)entry.Element("Error"));
            Assert.Equal("SUB1", (string)entry.Element("ClientSubsCode"));
            Assert.Equal("Error", (string)entry.Element("Type"));
            Assert.Equal("Download failed", (string)entry.Element("Details"));
            Assert.Equal("MainView", (string)entry.Element("Module"));

            Assert.NotNull(FindEntry(ListenerFile("Rolling XMLFile TraceListener"), logId));
        }

        [Fact]
        public void LogEntryWithoutExceptionGoesToTheDatedFileOnly()
        {
            Guid logId = Guid.NewGuid();
            HandleException.HandleExceptionLog(logId, string.Empty, LoggingType.Log, "TGService", "Installing Techgenie Container");

            XElement entry = FindEntry(ListenerFile("Rolling Flat File Trace Listener"), logId);
            Assert.Equal("Log", (string)entry.Element("Type"));
            Assert.Equal(string.Empty, (string)entry.Element("Error"));
            Assert.Equal(string.Empty, (string)entry.Element("StackTrace"));
            Assert.Null(FindEntry(ListenerFile("Rolling XMLFile TraceListener"), logId));
        }

        [Fact]
        public void CustomLogEntryIsFormattedAsOneXmlElementWithoutItsDeclaration()
        {
            LoggingSettings settings = (LoggingSettings)ConfigurationManager.GetSection("loggingConfiguration");
            LogEntry entry = (LogEntry)Activator.CreateInstance(typeof(HandleException).Assembly.GetType("selriTec.TechGenie.Retail.Setup.Logging.CustomLogEntry"), true);
            entry.GetType().GetProperty("Action").SetValue(entry, "Install");

            XElement formatted = XElement.Parse(settings.Formatters.Get("Xml Log Formatter").BuildFormatter().Format(entry));
            Assert.Equal("LogEntry", formatted.Name.LocalName);
            Assert.Equal("Install", (string)formatted.Element("Action"));
        }
    }
}
