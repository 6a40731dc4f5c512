// The XAML compiler's output, written by hand: no markup compiler runs here.
namespace Mapping_Demo
{
    public partial class MainPage
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/Mapping_Demo;component/MainPage.xaml", System.UriKind.Relative));
        }
    }
}
