using System.Windows;

namespace Framework
{
    /// The app's modal message dialog, owned by a window (a plain message box).
    public static class TaskDialog
    {
        public static MessageBoxResult Show(Window owner, string caption, string text, MessageBoxButton buttons, MessageBoxImage icon) =>
            owner == null ? MessageBox.Show(text, caption, buttons, icon) : MessageBox.Show(owner, text, caption, buttons, icon);
    }
}
