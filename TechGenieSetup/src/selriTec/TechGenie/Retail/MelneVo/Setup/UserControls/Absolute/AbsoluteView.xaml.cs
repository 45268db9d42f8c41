/*
 * Tiled view whose tile sizes come from GlobalVariables.TileHeight at construction: six tiles are
 * square, while TilePCOptimizer and TileGreenPC are twice as wide plus 10, e.g. TileHeight 120
 * gives 120 high by 250 wide. Sizes are set once, so a later change to TileHeight does not resize
 * the tiles.
 */
using System.Windows;
using selriTec.TechGenie.Retail.Setup.Utility;

namespace selriTec.TechGenie.Retail.MelneVo.Setup.UserControls.Absolute
{
    /// <summary>
    /// Interaction logic for AbsoluteView.xaml
    /// </summary>
    public partial class AbsoluteView
    {
        public AbsoluteView()
        {
            InitializeComponent();
            SetTileSize();
        }

        private void SetTileSize()
        {
            TilePCOptimizer.Height = TileGreenPC.Height = TileAntispam.Height = TileAntivirus.Height = TileFirewall.Height = TileParental.Height = TileVideos.Height = TileRemote.Height = GlobalVariables.TileHeight;
            TilePCOptimizer.Width = TileGreenPC.Width = ((GlobalVariables.TileHeight) * 2) + 10;
            TileAntispam.Width = TileAntivirus.Width = TileFirewall.Width = TileParental.Width = TileVideos.Width = TileRemote.Width = GlobalVariables.TileHeight;
        }
    }
}
