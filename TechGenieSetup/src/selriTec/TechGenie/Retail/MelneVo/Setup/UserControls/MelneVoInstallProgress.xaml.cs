namespace selriTec.TechGenie.Retail.MelneVo.Setup.UserControls
{
    /// <summary>
    /// Interaction logic for MelneVoInstallProgress.xaml
    /// </summary>
    public partial class MelneVoInstallProgress
    {
        public MelneVoInstallProgress()
        {
            InitializeComponent();
        }
    }
}
