/*
 * Binds the feedback window directly to the StreamDeckViewModel passed in, not to a copy.
 */
using System.Windows;
using GalraBex.ViewModels;

namespace GalraBex.View
{
    public partial class FeedbackWindow : Window
    {
        public FeedbackWindow(StreamDeckViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
