/*
 * Window that sizes itself and its main grid from the screen and fills a list with the grouped
 * setup modules from Setups. Height is GlobalVariables.ScreenHeight minus 200 and width is the
 * maximized primary screen width minus 400; OnImportsSatisfied does nothing.
 */
using System.ComponentModel.Composition;
using selriTec.TechGenie.Metro.Controls;
using selriTec.TechGenie.Retail.Setup.Utility;
using System.Windows;
using selriTec.TechGenie.Retail.Setup.Bll;

namespace selriTec.TechGenie.Retail.MelneVo.Setup
{
    /// <summary>
    /// Interaction logic for Comparision.xaml
    /// </summary>
    public partial class Comparision : IPartImportsSatisfiedNotification
    {
        public Comparision()
        {
            InitializeComponent();
            grdmain.Height = this.Height = GlobalVariables.ScreenHeight - 200;
            grdmain.Width = this.Width = SystemParameters.MaximizedPrimaryScreenWidth - 400;
            listSetupModule.ItemsSource = Setups.GetSetupListCollectionView();
           
        }

       #region IPartImportsSatisfiedNotification Members

        public void OnImportsSatisfied()
        {
        }

        #endregion

    }
}
