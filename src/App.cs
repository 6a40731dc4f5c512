/*
 * Builds a navigation frame, exposes it as the static RootFrame and makes it the root visual.
 */
using System.Windows;
using Microsoft.Phone.Controls;

namespace Mapping_Demo
{
    public partial class App : Application
    {
        public static PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            RootFrame = new PhoneApplicationFrame();
            RootVisual = RootFrame;
        }
    }
}
