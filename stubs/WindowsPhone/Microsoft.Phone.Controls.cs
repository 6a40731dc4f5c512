// Stand-in for the phone's SDK: the page and the frame that navigates between pages.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl
    {
        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<PhoneApplicationPage> pages = new Stack<PhoneApplicationPage>();

        public bool CanGoBack
        {
            get { return pages.Count > 1; }
        }

        public bool Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            XElement xaml;
            // A query string stays in the resource name here, so no page is found, while the phone
            // passes it on to the page.
            using (var stream = assembly.GetManifestResourceStream(source.OriginalString.TrimStart('/')))
            {
                xaml = XElement.Load(stream);
            }
            string className = xaml.Attribute(Application.X + "Class").Value;
            pages.Push((PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(className)));
            Show();
            return true;
        }

        public void GoBack()
        {
            pages.Pop();
            Show();
        }

        void Show()
        {
            var page = pages.Peek();
            Content = page;
            page.OnNavigatedTo(new NavigationEventArgs());
            page.RaiseLoaded();
        }
    }
}

namespace System.Windows.Navigation
{
    /// <summary>
    /// Carries no Uri or NavigationMode, unlike the real arguments.
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Threading
{
    // The UI thread's queue: answers that arrive later wait here until the emulator runs them.
    public static class Dispatcher
    {
        static readonly Queue<Action> pending = new Queue<Action>();

        public static void BeginInvoke(Action action)
        {
            pending.Enqueue(action);
        }

        public static void Run()
        {
            while (pending.Count > 0)
                pending.Dequeue()();
        }
    }
}
