// Stand-in for the Windows Phone SDK: System.Windows.Navigation, the journal of the phone's frame.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Phone.Controls;

namespace System.Windows.Navigation
{
    public sealed class NavigationService
    {
        readonly PhoneApplicationFrame frame;
        readonly List<JournalEntry> backStack = new List<JournalEntry>();

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        /// <summary>
        /// The pages that Back returns to, the latest first.
        /// </summary>
        public IEnumerable<JournalEntry> BackStack
        {
            get { return backStack; }
        }

        /// <summary>
        /// Creates the page whose XAML the source names (its x:Class) and shows it; the page it
        /// leaves goes on the back stack. An unknown page raises NavigationFailed.
        /// </summary>
        public bool Navigate(Uri source)
        {
            Stream xaml = Application.OpenResource(source);
            if (xaml == null)
            {
                frame.RaiseNavigationFailed();
                return false;
            }
            string type;
            using (xaml)
                type = XDocument.Load(xaml).Root.Attribute(XamlLoader.X + "Class").Value;
            var page = (PhoneApplicationPage)Activator.CreateInstance(Application.Current.GetType().Assembly.GetType(type, true));
            if (frame.Content != null)
                backStack.Insert(0, new JournalEntry { Page = frame.Content });
            Show(page);
            return true;
        }

        public JournalEntry RemoveBackEntry()
        {
            JournalEntry entry = backStack[0];
            backStack.RemoveAt(0);
            return entry;
        }

        /// <summary>
        /// Shows the previous page again, the same page object; false when there is none.
        /// </summary>
        internal bool GoBack()
        {
            if (backStack.Count == 0)
                return false;
            Show(RemoveBackEntry().Page);
            return true;
        }

        void Show(PhoneApplicationPage page)
        {
            page.NavigationService = this;
            frame.Content = page;
            frame.RaiseNavigated();
            page.RaiseLoaded();
        }
    }

    public class JournalEntry
    {
        internal PhoneApplicationPage Page;
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}
