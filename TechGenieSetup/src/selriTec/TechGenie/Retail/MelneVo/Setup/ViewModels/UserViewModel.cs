/*
 * Bindable registration data: name, salutation, e-mail and a phone number entered in three parts,
 * plus the visibility of the registration grid and of its success grid. Each setter stores the
 * value and raises PropertyChanged through ViewModelBase with the property's name. UserPhoneNumber
 * is computed from the three parts on each read and raises no notification of its own.
 */
using System;
using System.Windows;
using selriTec.TechGenie.Retail.Setup.Utility.BaseClasses;
using selriTec.TechGenie.Retail.Setup.Utility.ViewModels;

namespace selriTec.TechGenie.Retail.MelneVo.Setup.ViewModels
{
    public class UserViewModel : ViewModelBase
    {
        /// <summary>
        /// Left at the enum default, Visibility.Visible, so the registration grid shows until set
        /// otherwise.
        /// </summary>
        private Visibility gridRegistrationVisibility;
        /// <summary>
        /// String fields start empty rather than null, so bindings read "" until a value is set.
        /// </summary>
        private string _salutation = string.Empty;
        /// <summary>
        /// Backed by a field declared at the end of the class that starts Collapsed, so the success
        /// grid is hidden at first.
        /// </summary>
        public Visibility GridRegistrationSucccessVisibility
        {
            get { return gridRegistrationSucccessVisibility; }
            set { gridRegistrationSucccessVisibility = value; RaisePropertyChangedEvent("GridRegistrationSucccessVisibility"); }
        }
        public Visibility GridRegistrationVisibility
        {
            get { return gridRegistrationVisibility; }
            set { gridRegistrationVisibility = value; RaisePropertyChangedEvent("GridRegistrationVisibility"); }
        }
        private string _userFirstName = string.Empty;
        public string UserFirstName
        {
            get
            {
                return _userFirstName;

            }
            set
            {
                _userFirstName = value;
                RaisePropertyChangedEvent("UserFirstName");

            }
        }

        public string Salutation
        {
            get
            {
                return _salutation;

            }
            set
            {
                _salutation = value;
                RaisePropertyChangedEvent("Salutation");

            }
        }
        private string _userLastName = string.Empty;
        public string UserLastName
        {
            get
            {
                return _userLastName;
            }
            set
            {
                _userLastName = value;
                RaisePropertyChangedEvent("UserLastName");
            }
        }
        private string _userEmail = string.Empty;
        public string UserEmail
        {
            get
            {
                return _userEmail;
            }
            set
            {
                _userEmail = value;
                RaisePropertyChangedEvent("UserEmail");
            }
        }
        private string _userPH1 = string.Empty;
        /// <summary>
        /// UserPH1, UserPH2 and UserPH3 hold the phone number in parts; UserPhoneNumber joins them
        /// in that order.
        /// </summary>
        public string UserPH1
        {
            get
            {
                return _userPH1;
            }
            set
            {
                _userPH1 = value;
                RaisePropertyChangedEvent("UserPH1");
            }
        }
        private string _userPH2 = string.Empty;
        public string UserPH2
        {
            get
            {
                return _userPH2;
            }
            set
            {
                _userPH2 = value;
                RaisePropertyChangedEvent("UserPH2");
            }
        }
        private string _userPH3 = string.Empty;
        public string UserPH3
        {
            get
            {
                return _userPH3;
            }
            set
            {
                _userPH3 = value;
                RaisePropertyChangedEvent("UserPH3");
            }
        }
        /// <summary>
        /// Joins the parts with no separator, treating null parts as empty, e.g. "555", null,
        /// "0199" gives "5550199". Bindings to it won't refresh when a part changes, since no
        /// setter raises UserPhoneNumber.
        /// </summary>
        public string UserPhoneNumber
        {
            get
            {
                var userphoneNumber = string.Empty;

                try
                {
                    userphoneNumber = String.Format("{0}{1}{2}", string.IsNullOrEmpty(UserPH1) ? string.Empty : UserPH1, string.IsNullOrEmpty(UserPH2) ? string.Empty : UserPH2, string.IsNullOrEmpty(UserPH3) ? string.Empty : UserPH3);
                }
                catch (Exception)
                {
                    userphoneNumber = string.Empty;
                }

                return userphoneNumber;
            }
        }
        private Visibility gridRegistrationSucccessVisibility = Visibility.Collapsed;
    }
}
