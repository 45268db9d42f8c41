// Stand-in for the Enterprise Library exception handling block (not served here): a policy named
// in the "exceptionHandling" section of App.config runs its custom handler and tells the caller
// whether to rethrow. Only what the TechGenie logging library calls.
namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    #region Imports

    using System;
    using System.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;

    #endregion

    /// <summary>
    /// A handler that a policy runs on an exception.
    /// </summary>
    public interface IExceptionHandler
    {
        Exception HandleException(Exception exception, Guid handlingInstanceId);
    }

    public static class ExceptionPolicy
    {
        /// <summary>
        /// Runs the named policy's handler on the exception; true when the policy asks for a
        /// rethrow.
        /// </summary>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            ExceptionHandlingSettings settings = (ExceptionHandlingSettings)ConfigurationManager.GetSection("exceptionHandling");
            ExceptionPolicyData policy = settings.ExceptionPolicies.Get(policyName);
            if (policy == null)
            {
                throw new ConfigurationErrorsException("No exception policy named " + policyName + " is configured.");
            }

            policy.Handler.BuildHandler().HandleException(exceptionToHandle, Guid.NewGuid());
            return policy.PostHandlingAction == PostHandlingAction.NotifyRethrow;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration
{
    #region Imports

    using System.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

    #endregion

    /// <summary>
    /// What the caller does after the handler has run.
    /// </summary>
    public enum PostHandlingAction
    {
        None, NotifyRethrow
    }

    /// <summary>
    /// The "exceptionHandling" section: the policies by name.
    /// </summary>
    public class ExceptionHandlingSettings : ConfigurationSection
    {
        [ConfigurationProperty("exceptionPolicies")]
        public NamedElementCollection<ExceptionPolicyData> ExceptionPolicies
        {
            get { return (NamedElementCollection<ExceptionPolicyData>)this["exceptionPolicies"]; }
        }
    }

    /// <summary>
    /// A policy: its post-handling action and its handler.
    /// </summary>
    public class ExceptionPolicyData : NamedConfigurationElement
    {
        [ConfigurationProperty("postHandlingAction", DefaultValue = PostHandlingAction.None)]
        public PostHandlingAction PostHandlingAction
        {
            get { return (PostHandlingAction)this["postHandlingAction"]; }
        }

        [ConfigurationProperty("handler", IsRequired = true)]
        public CustomHandlerData Handler
        {
            get { return (CustomHandlerData)this["handler"]; }
        }
    }

    /// <summary>
    /// A custom handler entry.
    /// </summary>
    public class CustomHandlerData : CustomProviderData
    {
        public IExceptionHandler BuildHandler()
        {
            return CreateInstance<IExceptionHandler>();
        }
    }
}
