/*
 * Code-behind for a tile view that sizes eight tiles from the shared GlobalVariables.TileHeight
 * once its XAML has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using selriTec.TechGenie.Retail.Setup.Utility;

namespace TechGenieSetup.UserControls.TGSilver
{
    /// <summary>
    /// Interaction logic for TGSilverView.xaml
    /// </summary>
    public partial class TGSilverView : UserControl
    {
        public TGSilverView()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates the tile elements it sizes.
            SetTileSize();
        }

        private void SetTileSize()
        {
            TilePCOptimizer.Height = TileAntivirus.Height = TileFirewall.Height = TileParental.Height = TileGreenPC.Height = TileRemote.Height = TileVideos.Height = TileAntispam.Height = GlobalVariables.TileHeight;
            // Two tiles are two tile heights wide plus 10, and the rest are square. With
            // TileHeight 100 these two become 210 by 100 and the others 100 by 100.
            TilePCOptimizer.Width = TileGreenPC.Width = GlobalVariables.TileHeight * 2 + 10;
            TileAntispam.Width = TileAntivirus.Width = TileFirewall.Width = TileParental.Width = TileVideos.Width = TileRemote.Width = GlobalVariables.TileHeight;

        }

    }
}
