// The XAML compiler's output, written by hand: no markup compiler runs here.
using System.Windows.Controls;
using Microsoft.Phone.Maps.Controls;

namespace Mapping_Demo
{
    public partial class ReverseGeoCode
    {
        internal ProgressBar RevGeoCordBar;
        internal Map reverseGeoCodeMap;
        internal TextBlock revGeoCordText;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/Mapping_Demo;component/ReverseGeoCode.xaml", System.UriKind.Relative));
            RevGeoCordBar = (ProgressBar)FindName("RevGeoCordBar");
            reverseGeoCodeMap = (Map)FindName("reverseGeoCodeMap");
            revGeoCordText = (TextBlock)FindName("revGeoCordText");
        }
    }
}
