using System.Windows.Controls;

namespace Mapping_Demo
{
    // The touch point's art is missing, so the marker is a plain control.
    public class LargeTouchPoint : UserControl
    {
    }
}
