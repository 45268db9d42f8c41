namespace selriTec.TechGenie.Retail.MelneVo.Setup
{
    /// <summary>
    /// Interaction logic for AccessCodePopUp.xaml
    /// </summary>
    public partial class AccessCodePopUp
    {
        public AccessCodePopUp()
        {
            InitializeComponent();
        }
    }
}
