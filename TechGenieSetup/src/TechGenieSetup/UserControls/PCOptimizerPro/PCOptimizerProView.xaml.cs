namespace TechGenieSetup.UserControls.PCOptimizerPro
{
    /// <summary>
    /// Interaction logic for PCOptimizerProView.xaml
    /// </summary>
    public partial class PCOptimizerProView
    {
        public PCOptimizerProView()
        {
            InitializeComponent();
        }
    }
}
