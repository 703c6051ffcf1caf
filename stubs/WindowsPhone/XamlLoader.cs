// Stand-in for the Windows Phone SDK: the XAML reader behind Application.LoadComponent.
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Sets root's plain attributes on component and builds its elements under it. Styles,
        /// resources, sizes and attached properties are passed over; events go to component's methods.
        /// </summary>
        internal static void Load(object component, XElement root)
        {
            Fill(component, root, component);
        }

        static void Fill(object target, XElement element, object component)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name == X + "Name")
                    ((FrameworkElement)target).Name = attribute.Value;
                if (attribute.Name.Namespace != XNamespace.None || name.Contains('.') || attribute.Value.StartsWith("{"))
                    continue;
                EventInfo handler = target.GetType().GetEvent(name);
                PropertyInfo property = target.GetType().GetProperty(name);
                // Attributes that match nothing are passed over silently, and only enum, string
                // and object properties are set; real XAML converts other types and rejects
                // unknown members.
                if (handler != null)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                else if (property != null && property.PropertyType.IsEnum)
                    property.SetValue(target, Enum.Parse(property.PropertyType, attribute.Value));
                else if (property != null && (property.PropertyType == typeof(string) || property.PropertyType == typeof(object)))
                    property.SetValue(target, attribute.Value);
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name == "ListBox.ItemTemplate")
                    ((ListBox)target).ItemTemplate = new DataTemplate { Path = BindingPath(child) };
                else if (name == "Application.ApplicationLifetimeObjects")
                    foreach (XElement item in child.Elements())
                        ((Application)target).ApplicationLifetimeObjects.Add(Create(item, component));
                else if (!name.Contains('.'))
                    ((FrameworkElement)target).Children.Add((FrameworkElement)Create(child, component));
            }
        }

        static object Create(XElement element, object component)
        {
            string xmlns = element.Name.NamespaceName;
            string clr = xmlns.StartsWith("clr-namespace:") ? xmlns.Substring("clr-namespace:".Length).Split(';')[0] : "System.Windows.Controls";
            // Types are sought only in this stub's assembly, ignoring any assembly= part, whereas
            // real XAML loads the named assembly.
            object created = Activator.CreateInstance(typeof(XamlLoader).Assembly.GetType(clr + "." + element.Name.LocalName, true));
            Fill(created, element, component);
            return created;
        }

        /// <summary>
        /// "TranT" of the template's Text="{Binding TranT}".
        /// </summary>
        static string BindingPath(XElement template)
        {
            foreach (XElement element in template.Descendants())
            {
                string text = (string)element.Attribute("Text");
                if (text != null && text.StartsWith("{Binding "))
                    return text.Substring("{Binding ".Length).TrimEnd('}').Trim();
            }
            return null;
        }
    }
}
