namespace selriTec.TechGenie.Retail.MelneVo.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for InstallationError.xaml
    /// </summary>
    public partial class InstallationError
    {
        public InstallationError()
        {
            InitializeComponent();
        }
    }
}
