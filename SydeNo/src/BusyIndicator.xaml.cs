/*
 * Code-behind for a user control whose content comes from its XAML markup.
 */
using System.Windows.Controls;

namespace SydeNo
{
    public partial class BusyIndicator : UserControl
    {
        public BusyIndicator()
        {
            InitializeComponent();
        }
    }
}
