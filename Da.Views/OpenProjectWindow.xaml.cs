// Stand-in for the code-behind of the "Open Project" window of the Da.Views XAML assembly (not part of the first
// commit): files and folders dropped on the window go to DropFilesCommand as their paths (string[]).
using System.Windows;
using System.Windows.Controls;

namespace Da.Views
{
    public partial class OpenProjectWindow : Window
    {
        public OpenProjectWindow()
        {
            InitializeComponent();
        }

        // Preview events: the window takes file drops before any text box does.
        protected override void OnPreviewDragEnter(DragEventArgs e) => AcceptFiles(e);

        protected override void OnPreviewDragOver(DragEventArgs e) => AcceptFiles(e);

        void AcceptFiles(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;
            e.Effects = ViewModelAccess.Get(DataContext, "IsDropEnabled") is true ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }

        protected override void OnPreviewDrop(DragEventArgs e)
        {
            if (e.Data.GetData(DataFormats.FileDrop) is not string[] paths) return;
            e.Handled = true;
            if (ViewModelAccess.Get(DataContext, "IsDropEnabled") is true) ViewModelAccess.Execute(DataContext, "DropFilesCommand", paths);
        }

        void OnStoredDatasetSelected(object sender, SelectionChangedEventArgs e)
        {
            var list = (ListBox)sender;
            if (list.IsKeyboardFocusWithin && !Equals(ViewModelAccess.Get(DataContext, "SelectedStoredDatasetIdx"), list.SelectedIndex))
                ViewModelAccess.Set(DataContext, "SelectedStoredDatasetIdx", list.SelectedIndex);
        }

        // A close asked from the dialog: the view model cancels it and sends CancelDialog to the program.
        void OnCancel(object sender, RoutedEventArgs e) => Close();
    }
}
