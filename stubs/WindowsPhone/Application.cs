// Stand-in for the phone's SDK: the Application, and the XAML reader behind LoadComponent.
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        // Reads the component's embedded XAML into it; what the stand-in has no member for is skipped.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            using (var stream = component.GetType().Assembly.GetManifestResourceStream(path.Substring(path.IndexOf("component/") + 10)))
            {
                Fill(component, component, XElement.Load(stream));
            }
        }

        static object Create(object component, XElement element)
        {
            string xmlns = element.Name.NamespaceName;
            string[] namespaces = xmlns.StartsWith("clr-namespace:")
                ? new[] { xmlns.Substring(14).Split(';')[0] }
                : new[] { "System.Windows", "System.Windows.Controls" };
            var assemblies = new[] { typeof(Application).Assembly, component.GetType().Assembly };
            var type = namespaces.SelectMany(name => assemblies.Select(assembly => assembly.GetType(name + "." + element.Name.LocalName)))
                .FirstOrDefault(found => found != null);
            if (type == null)
                throw new InvalidOperationException("Unknown XAML element " + element.Name);
            object item = Activator.CreateInstance(type);
            Fill(component, item, element);
            return item;
        }

        static void Fill(object component, object item, XElement element)
        {
            var type = item.GetType();
            foreach (var attribute in element.Attributes())
            {
                // Attached attributes such as Grid.Row, and namespaced ones other than x:Name,
                // match no member and are dropped; the real parser applies attached properties.
                string name = attribute.Name == X + "Name" ? "Name" : attribute.Name.NamespaceName == "" ? attribute.Name.LocalName : "";
                PropertyInfo property = type.GetProperty(name);
                EventInfo handler = type.GetEvent(name);
                if (property != null)
                    property.SetValue(item, Convert(attribute.Value, property.PropertyType));
                else if (handler != null)
                    handler.AddEventHandler(item, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
            }
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName.EndsWith(".Resources"))
                {
                    foreach (var resource in child.Elements())
                        ((FrameworkElement)item).Resources[resource.Attribute(X + "Key").Value] = Create(component, resource);
                }
                else if (!child.Name.LocalName.Contains('.'))
                {
                    object part = Create(component, child);
                    PropertyInfo children = type.GetProperty("Children");
                    if (children != null)
                        ((Collections.IList)children.GetValue(item)).Add(part);
                    else
                        (type.GetProperty("Content") ?? type.GetProperty("Child")).SetValue(item, part);
                }
            }
        }

        static object Convert(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsAssignableFrom(typeof(string)))
                return value;
            if (type == typeof(Uri))
                return new Uri(value, UriKind.RelativeOrAbsolute);
            if (type.IsEnum)
                return Enum.Parse(type, value);
            return System.Convert.ChangeType(value, type, Globalization.CultureInfo.InvariantCulture);
        }
    }
}
