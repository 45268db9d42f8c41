namespace selriTec.TechGenie.Retail.Setup.Logging
{
    #region Imports

    using System;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Serializable, but the serialization constructor restores only the base fields; the custom
    /// fields come back null or empty.
    /// </summary>
    [Serializable]
    internal class CustomException : System.ApplicationException
    {
        #region Member variables

        private Exception m_innerException;
        private string m_clientSubsCode;
        private string m_type;
        private string m_details;
        private Guid m_patchMessageId;
        private string module;

        #endregion

        #region Constructors

        public CustomException()
        { 
        }

        public CustomException(string message) : base(message)
        { 
        }

        public CustomException(string message, Exception exception)
            : base(message, exception)
        { 
        }

        protected CustomException(SerializationInfo info, StreamingContext context)
            : base(info, context) 
        { 
        }

        /// <summary>
        /// The base constructor receives no message or inner exception, so the base Message is the
        /// default text and the base InnerException stays null.
        /// </summary>
        public CustomException(Guid patchMessageId, string clientSubsCode, string type, string details, string module, Exception innerException)
        {
            this.m_innerException = innerException;
            this.m_clientSubsCode = clientSubsCode;
            this.m_patchMessageId = patchMessageId;
            this.m_type = type;
            this.m_details = details;
            this.module = module;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the inner exception.
        /// </summary>
        /// <value>The inner exception.</value>
        public new System.Exception InnerException
        {
            get { return m_innerException; }
            set { m_innerException = value; }
        }

        /// <summary>
        /// Gets or sets the subs code.
        /// </summary>
        /// <value>The subs code.</value>
        public string ClientSubsCode
        {
            get { return m_clientSubsCode; }
            set { m_clientSubsCode = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public string Details
        {
            get { return m_details; }
            set { m_details = value; }
        }

        /// <summary>
        /// Gets or sets the log id.
        /// </summary>
        /// <value>The log id.</value>
        public Guid LogID
        {
            get { return m_patchMessageId; }
            set { m_patchMessageId = value; }
        }

        /// <summary>
        /// Gets or sets the module.
        /// </summary>
        /// <value>The module.</value>
        public string Module
        {
            get { return module; }
            set { module = value; }
        }

        #endregion
    } 
}
