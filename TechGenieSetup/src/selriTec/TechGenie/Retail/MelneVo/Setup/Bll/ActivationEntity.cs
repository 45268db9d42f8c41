using selriTec.TechGenie.Retail.Setup.Utility;
using selriTec.TechGenie.Retail.Setup.Utility.BaseClasses;

namespace selriTec.TechGenie.Retail.MelneVo.Setup.Bll
{
    /// <summary>
    /// The name and e-mail of the activation form on the progress screen.
    /// </summary>
    public class ActivationEntity : ViewModelBase
    {
        private string _userName = string.Empty;
        private string _email = string.Empty;

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; RaisePropertyChangedEvent("UserName"); }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; RaisePropertyChangedEvent("Email"); }
        }

        /// <summary>
        /// A name is given and the e-mail is a valid address.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(UserName) && CommonHelper.IsValidEmailAddress(Email);
        }
    }
}
