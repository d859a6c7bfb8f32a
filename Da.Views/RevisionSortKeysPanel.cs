// Part of the stand-in Da.Views views (the Da.Views XAML assembly is not part of the first commit): the sort keys of
// the timeline's revision groups, over the RevisionSortKeys sub-model: per group G, the key list "GKeys" and, per key
// slot n, a key ("GnIndex") and its direction ("GnIsAscending").
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Da.Views
{
    public sealed class RevisionSortKeysPanel : WrapPanel
    {
        static readonly (string group, string label, int slots)[] groups =
        {
            ("NetworkRevised", "Network revised", 3), ("CalendarDefinitionRevised", "Calendar definition revised", 1),
            ("CalendarAssignmentRevised", "Calendar assignment revised", 2), ("ActivityTypeRevised", "Activity type revised", 2),
            ("ConstraintRevised", "Constraint revised", 2), ("ActualStartRevised", "Actual start revised", 2),
            ("ActualFinishRevised", "Actual finish revised", 2), ("ForecastDurationChanged", "Forecast duration changed", 3),
            ("SuspedResumeRevised", "Suspend/resume revised", 2), ("WbsAssignmentRevised", "WBS assignment revised", 2),
            ("ActivityNameChanged", "Activity name changed", 2), ("LagChanged", "Lag changed", 3),
        };

        public RevisionSortKeysPanel()
        {
            foreach (var (group, label, slots) in groups)
            {
                var panel = new StackPanel { Margin = new Thickness(0, 0, 16, 4) };
                panel.Children.Add(new TextBlock { Text = label, FontWeight = FontWeights.SemiBold });
                for (int n = 1; n <= slots; n++)
                {
                    var row = new StackPanel { Orientation = Orientation.Horizontal };
                    var keys = new ComboBox { Width = 120, Margin = new Thickness(0, 1, 4, 1) };
                    keys.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(group + "Keys"));
                    keys.SetBinding(ComboBox.SelectedIndexProperty, new Binding(group + n + "Index"));
                    var ascending = new CheckBox { Content = "ascending", VerticalAlignment = VerticalAlignment.Center };
                    ascending.SetBinding(CheckBox.IsCheckedProperty, new Binding(group + n + "IsAscending"));
                    row.Children.Add(keys);
                    row.Children.Add(ascending);
                    panel.Children.Add(row);
                }
                Children.Add(panel);
            }
        }
    }
}
