// Stand-in for the code-behind of the main window of the Da.Views XAML assembly (not part of the first commit): tells
// the program when the window has loaded, routes a close of the window to the program's exit, and sends the user's
// choices in the target picker, the find box, the Gantt code box and the report's table of contents.
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Controls;
using Da.Shared;

namespace Da.Views
{
    public partial class MainWindow : Window
    {
        bool loaded, loadedSent;

        public MainWindow()
        {
            InitializeComponent();
            Loaded += (_, _) => { loaded = true; SendLoaded(); };
            DataContextChanged += (_, _) => SendLoaded();
        }

        // WindowLoadedCommand once, when the window has loaded and the view model is there.
        void SendLoaded()
        {
            if (!loaded || loadedSent || DataContext == null) return;
            loadedSent = true;
            ViewModelAccess.Execute(DataContext, "WindowLoadedCommand", null);
        }

        // The program decides when to close (it saves first, then shuts the application down).
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (DataContext == null) return;
            e.Cancel = true;
            ViewModelAccess.Execute(DataContext, "ExitCommand", null);
        }

        object Dataset => ViewModelAccess.Get(DataContext, "Dataset");

        // A section chosen by the user in the table of contents is loaded.
        void OnReportSectionSelected(object sender, SelectionChangedEventArgs e)
        {
            var list = (SuperListBox)sender;
            if (list.IsKeyboardFocusWithin && list.SelectedItem is SuperListBoxItem row)
                ViewModelAccess.Execute(Dataset, "GoToReportSectionCommand", row.Id);
        }

        // A target chosen by the user starts the reanalysis (not the list's own changes when the activities are replaced).
        void OnTargetSelected(object sender, SelectionChangedEventArgs e)
        {
            var list = (ComboBox)sender;
            if ((list.IsDropDownOpen || list.IsKeyboardFocusWithin) && list.SelectedValue is ElementHandle target
                && !target.Equals(ViewModelAccess.Get(Dataset, "TargetActivityHandle")))
                ViewModelAccess.Set(Dataset, "TargetActivityHandle", target);
        }

        // The Gantt bar of the activity whose code was typed (the command takes the schedule's activity codes only).
        void OnGanttCodeGo(object sender, RoutedEventArgs e)
        {
            var code = GanttCode.Text.Trim();
            if (ListElements.All(ViewModelAccess.Get(Dataset, "ActivityViews") as ISearchableListSource).Skip(1) // not the project finish
                .Any(a => Equals(a.Element.GetType().GetProperty("Code")?.GetValue(a.Element), code)))
                ViewModelAccess.Execute(Dataset, "GoToGanttActivityByCodeCommand", code);
        }

        void OnFindPanelVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!FindPanel.IsVisible) return;
            if (ViewModelAccess.Get(Dataset, "OpenFindSearchAutomatically") is true) FindText.Focus();
            OnFindTextChanged(null, null);
        }

        void OnFindTextChanged(object sender, TextChangedEventArgs e) =>
            FindResults.ItemsSource = ListElements.Query(ViewModelAccess.Get(Dataset, "ActivityViews") as ISearchableListSource, FindText.Text);

        void OnFindResultSelected(object sender, SelectionChangedEventArgs e)
        {
            if (FindResults.SelectedItem is ListElement found) ViewModelAccess.Set(Dataset, "ActivityToFind", found.Handle);
        }
    }
}
