using System.Windows;
using GalraBexCommon.Structs;

namespace GalraBexCommon.Windows
{
    public partial class PatchNoteWindow : Window
    {
        private PatchNoteWindow(PatchNote[] notes)
        {
            InitializeComponent();
            DataContext = notes;
        }

        /// <summary>
        /// Lists each version with its changes, on the application's dispatcher.
        /// </summary>
        public static void Show(params PatchNote[] notes)
        {
            Application.Current.Dispatcher.Invoke(() => ((Window)new PatchNoteWindow(notes)).Show());
        }
    }
}
