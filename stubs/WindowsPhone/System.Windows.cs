// Stand-in for the phone's SDK (System.Windows): only the members that the app and the emulator use.
namespace System.Windows
{
    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        public Visibility Visibility { get; set; }

        public event EventHandler<Input.GestureEventArgs> Tap;
        public event EventHandler<Input.ManipulationStartedEventArgs> ManipulationStarted;
        public event EventHandler<Input.ManipulationDeltaEventArgs> ManipulationDelta;
        public event EventHandler<Input.ManipulationCompletedEventArgs> ManipulationCompleted;

        public virtual void RaiseTap(Point position)
        {
            Tap?.Invoke(this, new Input.GestureEventArgs(position));
        }

        public void RaiseDrag(Point from, Point to)
        {
            ManipulationStarted?.Invoke(this, new Input.ManipulationStartedEventArgs { ManipulationOrigin = from });
            var delta = new Input.ManipulationDelta { Translation = new Point(to.X - from.X, to.Y - from.Y) };
            // One cumulative delta is raised per drag, where the phone raises many as the finger
            // moves.
            ManipulationDelta?.Invoke(this, new Input.ManipulationDeltaEventArgs { CumulativeManipulation = delta });
            ManipulationCompleted?.Invoke(this, new Input.ManipulationCompletedEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Style Style { get; set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            return Tree(false).FirstOrDefault(element => element.Name == name);
        }

        // This element and all it holds; with visibleOnly, what is collapsed is left out.
        public IEnumerable<FrameworkElement> Tree(bool visibleOnly)
        {
            if (visibleOnly && Visibility == Visibility.Collapsed)
                yield break;
            yield return this;
            object[] parts = this is Controls.Panel panel ? panel.Children.ToArray()
                : this is Controls.Border border ? new object[] { border.Child }
                : this is Controls.ContentControl control ? new[] { control.Content }
                : new object[0];
            foreach (var part in parts.OfType<FrameworkElement>())
                foreach (var element in part.Tree(visibleOnly))
                    yield return element;
        }

        /// <summary>
        /// In the code shown only the frame calls this, for the page alone; the real Loaded fires
        /// for each element entering the tree.
        /// </summary>
        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Style
    {
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        OK,
        Cancel
    }

    public static class MessageBox
    {
        // The user answers "ok" or "cancel" on the next line.
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("message box " + caption + ": " + messageBoxText);
            string answer = Console.ReadLine();
            return button == MessageBoxButton.OK || answer == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}
