// Stand-in for the Enterprise Library common configuration types that the TechGenie logging
// library names (the library is not served here). Not the real block: only what the logging
// files call, read from the program's App.config.
namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    #region Imports

    using System;
    using System.Collections.Specialized;
    using System.Configuration;

    #endregion

    /// <summary>
    /// Names the configuration entry type that configures the class it marks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }
    }

    /// <summary>
    /// A configuration entry known by its name.
    /// </summary>
    public class NamedConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }
    }

    /// <summary>
    /// Entries keyed by name; Get returns null for a name that is absent.
    /// </summary>
    public class NamedElementCollection<T> : ConfigurationElementCollection where T : NamedConfigurationElement, new()
    {
        public T Get(string name)
        {
            return (T)BaseGet(name);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new T();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((NamedConfigurationElement)element).Name;
        }

        /// <summary>
        /// Mono leaves out of a saved section each collection that reports no change; these are
        /// saved whole with their section.
        /// </summary>
        protected override bool IsModified()
        {
            return true;
        }
    }

    /// <summary>
    /// An entry naming a custom class by its "type"; the class is built with the entry's other
    /// attributes.
    /// </summary>
    public class CustomProviderData : NamedConfigurationElement
    {
        private readonly NameValueCollection m_attributes = new NameValueCollection();

        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)this["type"]; }
        }

        protected T CreateInstance<T>()
        {
            return (T)Activator.CreateInstance(Type.GetType(TypeName, true), m_attributes);
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            m_attributes.Add(name, value);
            return true;
        }
    }
}
