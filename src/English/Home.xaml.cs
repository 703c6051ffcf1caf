/*
 * Acts as the menu page: each button handler passes a fixed page path to NavigateTo, which wraps
 * it in a Uri for NavigationService.Navigate. The review button opens the marketplace review task
 * instead. Pressing back first empties the back stack, so the default back handling finds no
 * earlier page to return to.
 */
using Microsoft.Phone.Controls;
using System;
using System.Linq;
using System.Windows;

namespace English
{
    public partial class Home : PhoneApplicationPage
    {
        public Home()
        {
            InitializeComponent();
        }
        // 当用户按下后退按钮时的逻辑
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // RemoveBackEntry drops one entry per call, so this loops until BackStack is empty; e
            // is not cancelled, so the base handling then runs.
            while (this.NavigationService.BackStack.Any())
                this.NavigationService.RemoveBackEntry();
            base.OnBackKeyPress(e);
        }

        // 用于页面间导航的辅助方法
        private void NavigateTo(string page)
        {
            NavigationService.Navigate(new Uri(page, UriKind.RelativeOrAbsolute));
        }
        // 点击 btn_CET4 按钮时
        private void btn_CET4_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo("/MainPage.xaml");
        }

        // 点击 btn_Graduate 按钮时
        private void btn_Graduate_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo("/MainPage2.xaml");
        }

        private void btn_HardCET4_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo("/HardCET4.xaml");
        }

        private void btn_HardGraduate_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo("/HardGraduate.xaml");
        }

        private void btn_Goal_Click(object sender, RoutedEventArgs e)
        {
            // Leaves the app's pages alone and shows the store review screen for this app.
            Microsoft.Phone.Tasks.MarketplaceReviewTask marketplaceReviewTask = new Microsoft.Phone.Tasks.MarketplaceReviewTask();
            marketplaceReviewTask.Show();
        }

        private void aboutSoft_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo("/about.xaml");
        }

        private void yijian_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo("/yijian.xaml");
        }

        private void help_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo("/help.xaml");
        }
    }
}
