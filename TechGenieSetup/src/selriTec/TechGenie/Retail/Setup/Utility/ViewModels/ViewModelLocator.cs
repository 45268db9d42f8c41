namespace selriTec.TechGenie.Retail.Setup.Utility.ViewModels
{
    /// <summary>
    /// The view models shared by the whole setup.
    /// </summary>
    public class ViewModelLocator
    {
        private static readonly LocalizationManagerVM m_localizationManagerVM = new LocalizationManagerVM();

        public static LocalizationManagerVM LocalizationManagerVMStatic
        {
            get { return m_localizationManagerVM; }
        }
    }
}
