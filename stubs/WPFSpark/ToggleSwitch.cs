// Stand-in for WPFSpark.ToggleSwitch: a plain on/off toggle (IsChecked), no look of its own.
using System.Windows.Controls.Primitives;

namespace WPFSpark
{
    public class ToggleSwitch : ToggleButton
    {
    }
}
