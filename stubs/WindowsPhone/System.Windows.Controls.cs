// Stand-in for the phone's SDK (System.Windows.Controls): only the members that the app and the emulator use.
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Phone.Controls;

namespace System.Windows.Controls
{
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl
    {
    }

    public class CheckBox : ToggleButton
    {
    }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }

        /// <summary>
        /// Groups by GroupName across the whole tree, so buttons without a name form one group; on
        /// the phone they group by parent.
        /// </summary>
        protected override void OnChecked(RoutedEventArgs e)
        {
            var root = (FrameworkElement)Application.Current.RootVisual;
            foreach (var other in root.Tree(false).OfType<RadioButton>())
            {
                if (other != this && other.GroupName == GroupName)
                    other.IsChecked = false;
            }
            base.OnChecked(e);
        }
    }

    public class HyperlinkButton : ContentControl
    {
        public Uri NavigateUri { get; set; }

        /// <summary>
        /// A tap only navigates; Click and Tap handlers are not raised as on the phone.
        /// </summary>
        public override void RaiseTap(Point position)
        {
            ((PhoneApplicationFrame)Application.Current.RootVisual).Navigate(NavigateUri);
        }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; }
    }

    public class ProgressBar : FrameworkElement
    {
        public bool IsIndeterminate { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class Border : FrameworkElement
    {
        public UIElement Child { get; set; }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton : ContentControl
    {
        bool? isChecked = false;

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                // Setting null raises Unchecked here, where the real button raises Indeterminate.
                if (value == true)
                    OnChecked(new RoutedEventArgs());
                else
                    Unchecked?.Invoke(this, new RoutedEventArgs());
            }
        }

        protected virtual void OnChecked(RoutedEventArgs e)
        {
            Checked?.Invoke(this, e);
        }

        // A tap ticks or unticks a check box, and checks a radio button.
        public override void RaiseTap(Point position)
        {
            IsChecked = this is RadioButton || IsChecked != true;
        }
    }
}
