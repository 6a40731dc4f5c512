/*
 * A phone page whose constructor only loads its markup.
 */
using Microsoft.Phone.Controls;

namespace Mapping_Demo
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
