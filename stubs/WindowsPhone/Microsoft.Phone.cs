// Stand-in for the Windows Phone SDK: Microsoft.Phone's controls, shell and tasks that the app uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : FrameworkElement
    {
        /// <summary>
        /// The frame the phone shows its pages in: the one made last.
        /// </summary>
        internal static PhoneApplicationFrame Current;
        internal readonly NavigationService Navigation;
        internal PhoneApplicationPage Content;

        public PhoneApplicationFrame()
        {
            Navigation = new NavigationService(this);
            Current = this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        internal void RaiseNavigated()
        {
            // Handlers get empty args in this stub, unlike the SDK, whose NavigationEventArgs
            // carry the target Uri and Content.
            Navigated?.Invoke(this, new NavigationEventArgs());
        }

        internal void RaiseNavigationFailed()
        {
            NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
        }
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public ApplicationBar ApplicationBar { get; set; }

        public NavigationService NavigationService { get; internal set; }

        protected virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }

        internal void PressBack(CancelEventArgs e)
        {
            OnBackKeyPress(e);
        }
    }

    public class Panorama : FrameworkElement
    {
        public object Title { get; set; }
    }

    public class PanoramaItem : FrameworkElement
    {
        public object Header { get; set; }
    }
}

namespace Microsoft.Phone.Shell
{
    public class ApplicationBar
    {
        public IList<ApplicationBarIconButton> Buttons { get; } = new List<ApplicationBarIconButton>();

        public bool IsMenuEnabled { get; set; }

        /// <summary>
        /// Defaults to false in this stub, so a bar stays hidden until code sets it; the SDK's
        /// ApplicationBar is visible by default.
        /// </summary>
        public bool IsVisible { get; set; }
    }

    public class ApplicationBarIconButton
    {
        /// <summary>
        /// The icon uri is ignored in this stub, unlike the SDK, where this constructor sets
        /// IconUri.
        /// </summary>
        public ApplicationBarIconButton(Uri iconUri)
        {
        }

        public string Text { get; set; }

        public event EventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void RaiseLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void RaiseClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.Tasks
{
    /// <summary>
    /// The store, a plain stand-in: it only says that the review page opens.
    /// </summary>
    public class MarketplaceReviewTask
    {
        public void Show()
        {
            Console.WriteLine("[Marketplace] 打开本应用在应用商店中的评价页面");
        }
    }
}
