// Stand-in for the phone: it starts the app on its manifest's start page, shows each page in the
// console, and takes taps, app bar presses and the Back key.
using System;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

public class Phone
{
    PhoneApplicationFrame frame;

    /// <summary>
    /// Starts the app: creates English.App, raises Launching and opens the manifest's NavigationPage.
    /// </summary>
    public Phone()
    {
        IsolatedStorageSettings.Unload();
        XElement task = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "WMAppManifest.xml")).Descendants("DefaultTask").First();
        new English.App();
        frame = PhoneApplicationFrame.Current;
        PhoneApplicationService.Current.RaiseLaunching();
        frame.Navigation.Navigate(new Uri("/" + (string)task.Attribute("NavigationPage"), UriKind.Relative));
    }

    public bool Closed { get; private set; }

    /// <summary>
    /// The page that the app's RootVisual shows.
    /// </summary>
    public PhoneApplicationPage Page
    {
        get { return ((PhoneApplicationFrame)Application.Current.RootVisual).Content; }
    }

    /// <summary>
    /// Removing the app wipes its settings.
    /// </summary>
    public static void Uninstall()
    {
        File.Delete(IsolatedStorageSettings.FilePath);
    }

    public void Tap(string name)
    {
        Button button = Page.FindName(name) as Button;
        if (button == null)
            Console.WriteLine("没有这个按钮：" + name);
        else
            Run(button.RaiseClick);
    }

    public void Bar(int number)
    {
        ApplicationBar bar = Page.ApplicationBar;
        if (bar == null || !bar.IsVisible || number < 1 || number > bar.Buttons.Count)
            Console.WriteLine("没有这个工具栏按钮：" + number);
        else
            Run(bar.Buttons[number - 1].RaiseClick);
    }

    /// <summary>
    /// Unless the page cancels Back, the previous page shows; with none, the app closes.
    /// </summary>
    public void Back()
    {
        Run(() =>
        {
            var e = new CancelEventArgs();
            Page.PressBack(e);
            if (!e.Cancel && !frame.Navigation.GoBack())
                Quit();
        });
    }

    /// <summary>
    /// Closing is raised and the settings are saved.
    /// </summary>
    public void Quit()
    {
        PhoneApplicationService.Current.RaiseClosing();
        IsolatedStorageSettings.ApplicationSettings.Save();
        Closed = true;
    }

    void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            if (Application.Current.Handle(e))
                return;
            Console.WriteLine("程序因未处理的异常而关闭：" + e);
            Closed = true;
        }
    }

    /// <summary>
    /// Prints the page shown: its visible texts, buttons, list items and app bar buttons.
    /// </summary>
    public void Print()
    {
        Console.WriteLine("==== " + Page.GetType().FullName + " ====");
        Print(Page, "");
        ApplicationBar bar = Page.ApplicationBar;
        if (bar != null && bar.IsVisible)
            for (int i = 0; i < bar.Buttons.Count; i++)
                Console.WriteLine("(bar " + (i + 1) + ") " + bar.Buttons[i].Text);
    }

    static void Print(FrameworkElement element, string indent)
    {
        if (element.Visibility == Visibility.Collapsed)
            return;
        if (element is Button button)
            Console.WriteLine(indent + "[" + button.Name + "] " + button.Content);
        else if (element is TextBlock text && !string.IsNullOrEmpty(text.Text))
            Console.WriteLine(indent + text.Text);
        else if (element is Panorama panorama)
            Console.WriteLine(indent + panorama.Title);
        else if (element is PanoramaItem item)
            Console.WriteLine(indent + "— " + item.Header + " —");
        else if (element is ListBox list)
            foreach (string line in list.ItemTexts())
                Console.WriteLine(indent + "· " + line);
        foreach (FrameworkElement child in element.Children)
            Print(child, element is PanoramaItem ? indent + "  " : indent);
    }

    /// <summary>
    /// tap NAME, bar N, back and quit, typed or piped, until the app closes.
    /// </summary>
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        var phone = new Phone();
        while (!phone.Closed)
        {
            phone.Print();
            string line = Console.ReadLine();
            string[] words = (line ?? "quit").Trim().Split(' ', 2);
            if (words[0] == "quit")
                phone.Quit();
            else if (words[0] == "back")
                phone.Back();
            else if (words[0] == "tap" && words.Length == 2)
                phone.Tap(words[1].Trim());
            else if (words[0] == "bar" && words.Length == 2 && int.TryParse(words[1], out int number))
                phone.Bar(number);
            else
                Console.WriteLine("命令：tap NAME | bar N | back | quit");
        }
    }
}
