/*
 * Shows the About window with a new AboutViewModel as its data context.
 */
using System.Windows;
using GalraBex.ViewModels;

namespace GalraBex.View
{
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            DataContext = new AboutViewModel();
        }
    }
}
