namespace selriTec.TechGenie.Retail.MelneVo.Setup.UserControls.AntiVirus
{
    /// <summary>
    /// Interaction logic for AntiVirusView.xaml
    /// </summary>
    public partial class AntiVirusView
    {
        public AntiVirusView()
        {
            InitializeComponent();
        }
    }
}
