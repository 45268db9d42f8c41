// Stand-in for the Enterprise Library logging block (not served here): Logger.Write sends an
// entry, by its categories, to the listeners named in the "loggingConfiguration" section of the
// program's configuration file, read at each write so that a change saved there takes effect;
// each listener appends the entry, as its formatter formats it, to its file. The listeners do not
// roll their files over. Only what the TechGenie logging library calls.
namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    #region Imports

    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

    #endregion

    /// <summary>
    /// One log message with its categories and extra values.
    /// </summary>
    public class LogEntry
    {
        private readonly ICollection<string> m_categories = new List<string>();

        public TraceEventType Severity { get; set; }

        public string Message { get; set; }

        public ICollection<string> Categories
        {
            get { return m_categories; }
        }

        public IDictionary<string, object> ExtendedProperties { get; set; }
    }

    public static class Logger
    {
        private static readonly object s_writeLock = new object();

        /// <summary>
        /// Appends the entry to the file of each listener of each of its categories.
        /// </summary>
        public static void Write(LogEntry log)
        {
            LoggingSettings settings = (LoggingSettings)ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).GetSection("loggingConfiguration");
            lock (s_writeLock)
            {
                foreach (string category in log.Categories)
                {
                    CategorySourceData source = settings.CategorySources.Get(category);
                    if (source == null)
                    {
                        continue;
                    }

                    foreach (string listenerName in source.Listeners.Split(','))
                    {
                        TraceListenerData listener = settings.TraceListeners.Get(listenerName.Trim());
                        string text = settings.Formatters.Get(listener.Formatter).BuildFormatter().Format(log);
                        string path = Path.GetFullPath(listener.FileName);
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        File.AppendAllText(path, text + System.Environment.NewLine);
                    }
                }
            }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    /// <summary>
    /// Turns an entry into the text a listener writes.
    /// </summary>
    public abstract class LogFormatter
    {
        public abstract string Format(LogEntry log);
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    #region Imports

    using System;
    using System.Configuration;
    using System.Xml;
    using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

    #endregion

    /// <summary>
    /// The "loggingConfiguration" section: listeners, formatters and categories.
    /// </summary>
    public class LoggingSettings : ConfigurationSection
    {
        [ConfigurationProperty("listeners")]
        public TraceListenerDataCollection TraceListeners
        {
            get { return (TraceListenerDataCollection)this["listeners"]; }
        }

        [ConfigurationProperty("formatters")]
        public NamedElementCollection<CustomFormatterData> Formatters
        {
            get { return (NamedElementCollection<CustomFormatterData>)this["formatters"]; }
        }

        [ConfigurationProperty("categorySources")]
        public NamedElementCollection<CategorySourceData> CategorySources
        {
            get { return (NamedElementCollection<CategorySourceData>)this["categorySources"]; }
        }
    }

    /// <summary>
    /// A category and its listeners' names, comma separated.
    /// </summary>
    public class CategorySourceData : NamedConfigurationElement
    {
        [ConfigurationProperty("listeners", IsRequired = true)]
        public string Listeners
        {
            get { return (string)this["listeners"]; }
        }
    }

    /// <summary>
    /// A listener writing to a file with a formatter.
    /// </summary>
    public class TraceListenerData : NamedConfigurationElement
    {
        [ConfigurationProperty("fileName", IsRequired = true)]
        public string FileName
        {
            get { return (string)this["fileName"]; }
            set { this["fileName"] = value; }
        }

        [ConfigurationProperty("formatter", IsRequired = true)]
        public string Formatter
        {
            get { return (string)this["formatter"]; }
        }

        internal void CopyFrom(TraceListenerData source, ConfigurationSaveMode saveMode)
        {
            Unmerge(source, null, saveMode);
        }

        internal bool SerializeAs(XmlWriter writer, string elementName)
        {
            return SerializeToXmlElement(writer, elementName);
        }
    }

    public class RollingFlatFileTraceListenerData : TraceListenerData
    {
    }

    public class RollingXmlTraceListenerData : TraceListenerData
    {
    }

    /// <summary>
    /// The listeners; the element name gives the kind: rollingFlatFile or rollingXml.
    /// </summary>
    public class TraceListenerDataCollection : NamedElementCollection<TraceListenerData>
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override bool IsElementName(string elementName)
        {
            return elementName == "rollingFlatFile" || elementName == "rollingXml";
        }

        protected override ConfigurationElement CreateNewElement(string elementName)
        {
            if (elementName == "rollingXml")
            {
                return new RollingXmlTraceListenerData();
            }
            return new RollingFlatFileTraceListenerData();
        }

        /// <summary>
        /// Copies each listener as its own kind when the section is saved.
        /// </summary>
        protected override void Unmerge(ConfigurationElement sourceElement, ConfigurationElement parentElement, ConfigurationSaveMode saveMode)
        {
            foreach (TraceListenerData listener in (TraceListenerDataCollection)sourceElement)
            {
                TraceListenerData copy = (TraceListenerData)Activator.CreateInstance(listener.GetType());
                copy.CopyFrom(listener, saveMode);
                BaseAdd(copy);
            }
        }

        /// <summary>
        /// Writes each listener under the element name of its kind, so a saved section reads back.
        /// </summary>
        protected override bool SerializeElement(XmlWriter writer, bool serializeCollectionKey)
        {
            bool wroteData = false;
            foreach (TraceListenerData listener in this)
            {
                wroteData |= listener.SerializeAs(writer, listener is RollingXmlTraceListenerData ? "rollingXml" : "rollingFlatFile");
            }
            return wroteData;
        }
    }

    /// <summary>
    /// A custom formatter entry.
    /// </summary>
    public class CustomFormatterData : CustomProviderData
    {
        public LogFormatter BuildFormatter()
        {
            return CreateInstance<LogFormatter>();
        }
    }
}
