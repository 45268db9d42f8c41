using selriTec.TechGenie.Retail.Setup.Utility.BaseClasses;

namespace selriTec.TechGenie.Retail.MelneVo.Setup.ViewModels
{
    /// <summary>
    /// The step of the setup shown in the main window, out of 4.
    /// </summary>
    public class InstallationProgerssViewModel : ViewModelBase
    {
        private static InstallationProgerssViewModel _current;
        private int _currentStep;

        /// <summary>
        /// The one progress view model of the setup
        /// </summary>
        public static InstallationProgerssViewModel Current
        {
            get
            {
                if (object.Equals(_current, null))
                {
                    return new InstallationProgerssViewModel();
                }
                return _current;
            }
        }

        public InstallationProgerssViewModel()
        {
            if (object.Equals(_current, null))
            {
                _current = this;
            }
        }

        public int CurrentStep
        {
            get { return _currentStep; }
            set { _currentStep = value; RaisePropertyChangedEvent("CurrentStep"); }
        }
    }
}
