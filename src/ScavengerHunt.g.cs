// The XAML compiler's output, written by hand: no markup compiler runs here.
using System.Windows.Controls;
using Microsoft.Phone.Maps.Controls;

namespace Mapping_Demo
{
    public partial class ScavengerHunt
    {
        internal ProgressBar routeProgressBar;
        internal Map scavangeMap;
        internal RadioButton carButton;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/Mapping_Demo;component/ScavengerHunt.xaml", System.UriKind.Relative));
            routeProgressBar = (ProgressBar)FindName("routeProgressBar");
            scavangeMap = (Map)FindName("scavangeMap");
            carButton = (RadioButton)FindName("carButton");
        }
    }
}
