using System.ComponentModel;

namespace selriTec.TechGenie.Retail.Setup.Utility.BaseClasses
{
    /// <summary>
    /// Base of the view models: tells bindings when a property changes.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChangedEvent(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
