// Stand-in for the maker's Metro control library (not available here): plain WPF controls under
// the names the setup's XAML uses, with none of the Metro styling.
using System.Windows;
using System.Windows.Controls;

namespace selriTec.TechGenie.Metro.Controls
{
    /// <summary>
    /// The setup's windows.
    /// </summary>
    public class MetroWindow : Window
    {
    }

    /// <summary>
    /// A square or wide tile on the edition screens.
    /// </summary>
    public class Tile : Button
    {
    }
}
