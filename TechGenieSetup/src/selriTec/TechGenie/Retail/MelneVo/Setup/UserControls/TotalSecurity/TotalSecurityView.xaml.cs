namespace selriTec.TechGenie.Retail.MelneVo.Setup.UserControls.TotalSecurity
{
    /// <summary>
    /// Interaction logic for TotalSecurityView.xaml
    /// </summary>
    public partial class TotalSecurityView
    {
        public TotalSecurityView()
        {
            InitializeComponent();
        }
    }
}
