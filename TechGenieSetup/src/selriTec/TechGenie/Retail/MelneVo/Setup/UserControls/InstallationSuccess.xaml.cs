namespace selriTec.TechGenie.Retail.MelneVo.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for InstallationSuccess.xaml
    /// </summary>
    public partial class InstallationSuccess
    {
        public InstallationSuccess()
        {
            InitializeComponent();
        }
    }
}
