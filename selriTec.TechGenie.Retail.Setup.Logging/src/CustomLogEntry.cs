namespace selriTec.TechGenie.Retail.Setup.Logging
{
    #region Imports

    using System;
    using Microsoft.Practices.EnterpriseLibrary.Logging;

    #endregion

    /// <summary>
    /// The formatter writes its indented LogEntry XML only when the runtime type is exactly this
    /// class; a subclass falls through both branches.
    /// </summary>
    internal class CustomLogEntry : LogEntry
    {
                /// <summary>
        /// Gets or sets the subs code.
        /// </summary>
        /// <value>The subs code.</value>
        public string SubsCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the log id.
        /// </summary>
        /// <value>The log id.</value>
        public Guid PatchMessageId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The action.</value>
        public string Action
        {
            get;
            set;
        }
             
        /// <summary>
        /// Gets or sets the Errors code.
        /// </summary>
        /// <value>The notification error code.</value>
        public string ErrorCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public string MessageDetail
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            // Written to the FileName element of the formatted entry.
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the Action Date.
        /// </summary>
        /// <value>Action Date</value>
        public string ActionDate
        {
            // Kept as a string and written unchanged, so its format is whatever the caller
            // supplies.
            get;
            set;
        }
    }
}
