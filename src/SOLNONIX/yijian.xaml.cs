/*
 * Backs the yijian page; its constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace SOLNONIX
{
    public partial class yijian : PhoneApplicationPage
    {
        public yijian()
        {
            InitializeComponent();
        }
    }
}
