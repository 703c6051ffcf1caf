/*
 * Backs the about page: its constructor only loads the page's XAML-defined layout through
 * InitializeComponent, adding no other behavior.
 */
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Resources;
using Microsoft.Phone.Tasks;

namespace SOLNONIX
{
    public partial class about : PhoneApplicationPage
    {
        public about()
        {
            InitializeComponent();
        }
    }
}
