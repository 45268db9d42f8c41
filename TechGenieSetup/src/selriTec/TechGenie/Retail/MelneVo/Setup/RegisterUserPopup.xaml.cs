namespace selriTec.TechGenie.Retail.MelneVo.Setup
{
    /// <summary>
    /// Interaction logic for RegisterUserPopup.xaml
    /// </summary>
    public partial class RegisterUserPopup
    {
        public RegisterUserPopup()
        {
            InitializeComponent();
            // A full phone box hands the focus on to the next one.
            txtPhone1.NextTextBox = txtPhone2;
            txtPhone2.NextTextBox = txtPhone3;
        }
    }
}
