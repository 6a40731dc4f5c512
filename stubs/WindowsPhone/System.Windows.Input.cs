// Stand-in for the phone's SDK (System.Windows.Input): the touch events' arguments.
namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
        readonly Point position;

        public GestureEventArgs(Point position)
        {
            this.position = position;
        }

        // The emulator gives the point inside the tapped element.
        public Point GetPosition(UIElement relativeTo)
        {
            return position;
        }
    }

    public class ManipulationStartedEventArgs : RoutedEventArgs
    {
        public Point ManipulationOrigin { get; set; }
    }

    public class ManipulationDelta
    {
        public Point Translation { get; set; }
    }

    public class ManipulationDeltaEventArgs : RoutedEventArgs
    {
        public ManipulationDelta CumulativeManipulation { get; set; }
    }

    public class ManipulationCompletedEventArgs : RoutedEventArgs
    {
    }
}
