// Stand-in for the Windows Phone SDK: the System.Windows.Controls elements that the app's XAML holds.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public class Grid : FrameworkElement
    {
    }

    public class StackPanel : FrameworkElement
    {
    }

    public class ScrollViewer : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Button : ButtonBase
    {
        public object Content { get; set; }
    }

    public class ListBox : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }

        public DataTemplate ItemTemplate { get; set; }

        /// <summary>
        /// What each item shows: the property its template binds, else the item itself.
        /// </summary>
        internal IEnumerable<string> ItemTexts()
        {
            foreach (object item in ItemsSource ?? new object[0])
                yield return ItemTemplate == null ? item + "" : item.GetType().GetProperty(ItemTemplate.Path).GetValue(item) + "";
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : FrameworkElement
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}
