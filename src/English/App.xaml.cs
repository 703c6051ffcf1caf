/*
 * Builds the phone application's frame and wires up global error handling. The constructor hooks
 * UnhandledException before InitializeComponent. InitializePhoneApplication then creates a
 * PhoneApplicationFrame but leaves it off screen. The frame's first Navigated event makes it the
 * RootVisual and unhooks itself, so the splash screen stays until a page has loaded. With a
 * debugger attached, the frame rate counter is shown, idle detection is turned off, and navigation
 * failures and unhandled exceptions break into the debugger. The four lifecycle handlers are
 * empty.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace English
{
    public partial class App : Application
    {

        /// <summary>
        /// 提供对电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 捕获未处理异常的全局处理程序
            UnhandledException += Application_UnhandledException;

            // 标准 Silverlight 初始化
            InitializeComponent();

            // 特定于电话应用程序的初始化
            InitializePhoneApplication();

            // 在调试模式下显示图形分析信息。
            if (Debugger.IsAttached)
            {
                // 显示当前帧速率计数器。
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // 通过禁用用户界面中的应用程序空闲检测指示来防止其出现在调试会话过程中。但是将出现关闭
                //开发人员工具时的情况。
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

        }

        // 启动应用程序时执行的代码(例如从“开始”启动)
        // 此代码在应用程序实例重复使用时不会执行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // 当应用程序激活(切换到前台)时要执行的代码
        // 此代码在应用程序第一次启动时不会执行
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 当应用程序停用(发送到后台)时要执行的代码
        // 此代码在应用程序关闭时不会执行
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 当应用程序关闭(例如，用户单击“返回”)时要执行的代码
        // 此代码在应用程序停用时不会执行
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // 导航失败时要执行代码
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without an attached debugger this handler does nothing, and e.Handled is left unset.
            if (Debugger.IsAttached)
            {
                // 中断应用程序的并让调试程序显示导航失败
                Debugger.Break();
            }
        }

        // 出现未处理的异常时要执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Same pattern as navigation failures: the only action is a debugger break, and
            // e.Handled is not set here.
            if (Debugger.IsAttached)
            {
                // 出现未处理的异常；中断程序以便让调试程序显示异常
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // 避免双重初始化
        private bool phoneApplicationInitialized = false;

        // 除非已准备好接收导航请求和事件，否则不要向此方法中添加任何其他代码
        // 请用于已被初始化的根框架。
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 将父视觉对象设置为应用程序的根框架。
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 请移除此处理程序，因为它并不再需要
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        // 请勿向此方法中添加任何其他代码
        private void InitializePhoneApplication()
        {
            // A second call returns here, so RootFrame is not replaced by a new frame with its own
            // handlers.
            if (phoneApplicationInitialized)
                return;

            // 创建框架但先不要将它设置为 RootVisual；让闪屏屏幕保持活动状态，
            // 直到该应用程序准备好进行渲染。
            RootFrame = new PhoneApplicationFrame();
            // Attached before any navigation, so the first completed navigation is what puts the
            // frame on screen.
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            
            // 处理导航故障
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            

            // Set last, after the frame exists and both handlers are attached.
            phoneApplicationInitialized = true;
        }

        #endregion

    }
}
