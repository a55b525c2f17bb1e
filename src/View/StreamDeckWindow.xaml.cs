/*
 * The main key window, bound directly to the StreamDeckViewModel it receives.
 */
using System.Windows;
using GalraBex.ViewModels;

namespace GalraBex.View
{
    public partial class StreamDeckWindow : Window
    {
        public StreamDeckWindow(StreamDeckViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;
        }
    }
}
