using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalraBexCommon.Interfaces;
using GalraBexCommon.Utilities;

namespace GalraBex.View
{
    /// <summary>
    /// One plugin of the list: dragged onto a key, or double-clicked, it is assigned to a key.
    /// </summary>
    public partial class Placeholder : UserControl
    {
        public Placeholder()
        {
            InitializeComponent();
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && DataContext is IASDPlugin plugin)
            {
                DragDrop.DoDragDrop(this, plugin, DragDropEffects.Copy);
            }
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Mediator<IASDPlugin>.Instance.Notify<Placeholder>((IASDPlugin)DataContext);
        }
    }
}
