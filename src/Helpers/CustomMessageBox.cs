/*
 * Passes its arguments unchanged to the WPF MessageBox.Show overload that takes an owner window.
 */
using System.Windows;

namespace DashBoardEvent.Helpers
{
    public static class CustomMessageBox
    {
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(owner, text, caption, button, image);
        }
    }
}
