// Stand-in for the Windows Phone SDK: the System.Windows types that the app uses, and no others.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public FrameworkElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Builds the elements of the embedded XAML onto component, as InitializeComponent asks.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            using (Stream xaml = OpenResource(resourceLocator))
                XamlLoader.Load(component, XDocument.Load(xaml).Root);
        }

        /// <summary>
        /// The embedded resource that the uri names, or null when there is none.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            Stream stream = OpenResource(uriResource);
            return stream == null ? null : new StreamResourceInfo { Stream = stream };
        }

        /// <summary>
        /// "/Assembly;component/Name" is a resource of that assembly; "/Name" one of the app's own.
        /// </summary>
        internal static Stream OpenResource(Uri uri)
        {
            const string component = ";component/";
            string path = uri.OriginalString.TrimStart('/');
            Assembly assembly = Current.GetType().Assembly;
            int split = path.IndexOf(component, StringComparison.Ordinal);
            if (split >= 0)
            {
                assembly = Assembly.Load(path.Substring(0, split));
                path = path.Substring(split + component.Length);
            }
            return assembly.GetManifestResourceStream(path);
        }

        /// <summary>
        /// Hands an exception that escaped a handler to UnhandledException; true when it was marked handled.
        /// </summary>
        internal bool Handle(Exception exception)
        {
            var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }

        public bool Handled { get; set; }
    }

    public static class MessageBox
    {
        /// <summary>
        /// The phone's message box: the text is printed at once.
        /// </summary>
        public static void Show(string messageBoxText)
        {
            Console.WriteLine("[MessageBox] " + messageBoxText);
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class FrameworkElement
    {
        internal string Name;
        internal readonly List<FrameworkElement> Children = new List<FrameworkElement>();

        public Visibility Visibility { get; set; }

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            foreach (FrameworkElement child in Children)
            {
                object found = child.Name == name ? child : child.FindName(name);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class DataTemplate
    {
        /// <summary>
        /// The property that the template's TextBlock binds: what each item shows.
        /// </summary>
        internal string Path;
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public Stream Stream { get; internal set; }
    }
}

// Named by the app only in using lines.
namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace System.Windows.Documents
{
    public class Run
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
    }
}
