using System.Windows.Controls;

namespace Mapping_Demo
{
    // The pin's art is missing, so the marker is a plain control.
    public class DropPin : UserControl
    {
    }
}
