namespace selriTec.TechGenie.Retail.MelneVo.Setup.UserControls.InternetSecurity
{
    /// <summary>
    /// Interaction logic for InternetSecurityView.xaml
    /// </summary>
    public partial class InternetSecurityView
    {
        public InternetSecurityView()
        {
            InitializeComponent();
        }
    }
}
