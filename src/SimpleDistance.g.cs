// The XAML compiler's output, written by hand: no markup compiler runs here.
using System.Windows.Controls;
using Microsoft.Phone.Maps.Controls;

namespace Mapping_Demo
{
    public partial class SimpleDistance
    {
        internal Map distanceMap;
        internal Border borderSpace;
        internal TextBlock distanceText;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/Mapping_Demo;component/SimpleDistance.xaml", System.UriKind.Relative));
            distanceMap = (Map)FindName("distanceMap");
            borderSpace = (Border)FindName("borderSpace");
            distanceText = (TextBlock)FindName("distanceText");
        }
    }
}
