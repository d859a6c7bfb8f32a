/*
 * Binds a ListBox to a SuperListBoxController. attach subscribes to the controller's three events,
 * and reload swaps in the visible rows while keeping the selection and the vertical offset.
 * followSelection and scroll carry out programmatic requests, and OnSelectionChanged sends clicks
 * back through Select. Each row is rebuilt from parent links and collapse state, and a toggle
 * click reaches the controller, whose ItemsChanged then calls reload.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Controls
{
    /// A virtualised list that shows the visible rows of its Controller, indented by depth, with a toggle on rows that
    /// have children. A row shows its item's data with the DataTemplate found under the resource key
    /// "SuperListBoxTemplate{templateId}", else with the data type's implicit template. It follows the controller's
    /// selection and scroll requests, and reports the user's selection to it with the source User.
    public class SuperListBox : ListBox
    {
        /// <summary>
        /// Changing the controller calls attach with the old and new values, so the handlers move
        /// to the new controller and the list reloads at once.
        /// </summary>
        public static readonly DependencyProperty ControllerProperty = DependencyProperty.Register(
            nameof(Controller), typeof(SuperListBoxController), typeof(SuperListBox),
            new PropertyMetadata(null, (d, e) => ((SuperListBox)d).attach((SuperListBoxController)e.OldValue, (SuperListBoxController)e.NewValue)));

        /// <summary>
        /// True while reload or followSelection set SelectedItem, so OnSelectionChanged does not
        /// report it. Without this, replacing ItemsSource, which clears the selection, would send
        /// Select(null) to the controller as a user action.
        /// </summary>
        bool syncing;

        public SuperListBox()
        {
            SelectionMode = SelectionMode.Single;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            VirtualizingPanel.SetIsVirtualizing(this, true);
        }

        public SuperListBoxController Controller
        {
            get => (SuperListBoxController)GetValue(ControllerProperty);
            set => SetValue(ControllerProperty, value);
        }

        /// <summary>
        /// Unhooking the old controller first stops it from driving this list after a swap. reload
        /// runs even when the new value is null, which empties the list.
        /// </summary>
        void attach(SuperListBoxController old, SuperListBoxController controller)
        {
            if (old != null)
            {
                old.ItemsChanged -= reload;
                old.SelectionChanged -= followSelection;
                old.ScrollRequested -= scroll;
            }
            if (controller != null)
            {
                controller.ItemsChanged += reload;
                controller.SelectionChanged += followSelection;
                controller.ScrollRequested += scroll;
            }
            reload();
        }

        /// <summary>
        /// FindAll in VisibleItems yields a List, which this cast accepts. With no source, the
        /// empty array spares callers any null checks.
        /// </summary>
        IReadOnlyList<SuperListBoxItem> rows => ItemsSource as IReadOnlyList<SuperListBoxItem> ?? Array.Empty<SuperListBoxItem>();

        /// <summary>
        /// Linear search of the shown rows. A null id, or an item hidden under a collapsed
        /// ancestor, gives null and so no selection.
        /// </summary>
        SuperListBoxItem visibleRow(int? id)
        {
            foreach (var row in rows)
                if (row.Id == id) return row;
            return null;
        }

        void reload()
        {
            // When called off the UI thread, the reload is posted to the dispatcher and runs there
            // later.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(reload));
                return;
            }
            // The offset is read before ItemsSource changes and reapplied after, so a reload from
            // a collapse toggle leaves the view where it was.
            var viewer = scrollViewer(this);
            double offset = viewer?.VerticalOffset ?? 0;
            syncing = true;
            ItemsSource = Controller?.VisibleItems;
            SelectedItem = visibleRow(Controller?.SelectedId);
            syncing = false;
            viewer?.ScrollToVerticalOffset(offset);
        }

        void followSelection(SuperListBoxInteractionSource source)
        {
            if (source == SuperListBoxInteractionSource.User) return;
            syncing = true;
            SelectedItem = visibleRow(Controller.SelectedId);
            syncing = false;
        }

        void scroll(SuperListBoxScrollTarget target, SuperListBoxSelectionOffsetMode mode)
        {
            var all = rows;
            if (all.Count == 0) return;
            var row = target == SuperListBoxScrollTarget.Top ? all[0]
                : target == SuperListBoxScrollTarget.Bottom ? all[all.Count - 1]
                : visibleRow(Controller.SelectedId);
            if (row == null) return;
            var viewer = scrollViewer(this);
            // With item-based scrolling the offset counts rows: row 40 in a 10-row viewport
            // scrolls to 35, which centres it. Otherwise ScrollIntoView just brings the row into
            // view.
            if (mode == SuperListBoxSelectionOffsetMode.Center && viewer != null && ScrollViewer.GetCanContentScroll(this))
                viewer.ScrollToVerticalOffset(Math.Max(0, Items.IndexOf(row) - viewer.ViewportHeight / 2));
            else
                ScrollIntoView(row);
        }

        // The controller takes the user's selection before the event is raised, so that a handler that reloads the list
        // (the program's update) finds the new selection there.
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (!syncing && Controller != null)
                Controller.Select((SelectedItem as SuperListBoxItem)?.Id, SuperListBoxSelectionOffsetMode.None, SuperListBoxInteractionSource.User);
            base.OnSelectionChanged(e);
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var controller = Controller;
            if (element is not ListBoxItem container || item is not SuperListBoxItem row || controller == null) return;
            int depth = 0;
            // Depth counts the ancestors reached through ParentOf until it returns -1. A row whose
            // parent is a root gets depth 1 and a 16-pixel indent.
            for (int parent = row.ParentId; parent != -1; parent = controller.ParentOf(parent)) depth++;
            var panel = new DockPanel { Margin = new Thickness(depth * 16, 0, 0, 0) };
            var toggle = new ToggleButton { Width = 16, Focusable = false, Background = Brushes.Transparent, BorderThickness = new Thickness(0) };
            if (controller.HasChildren(row.Id))
            {
                bool isCollapsed = controller.GetIsCollapsed(row.Id);
                toggle.Content = isCollapsed ? "▸" : "▾";
                toggle.IsChecked = !isCollapsed;
                // The click flips the controller's current state, not the captured isCollapsed.
                // The controller's ItemsChanged then reloads the list and rebuilds this container
                // with the new arrow.
                toggle.Click += (_, _) => controller.SetIsCollapsed(row.Id, !controller.GetIsCollapsed(row.Id));
            }
            else toggle.Visibility = Visibility.Hidden;
            DockPanel.SetDock(toggle, Dock.Left);
            panel.Children.Add(toggle);
            panel.Children.Add(new ContentPresenter
            {
                Content = row.Data,
                ContentTemplate = TryFindResource("SuperListBoxTemplate" + row.TemplateId) as DataTemplate
            });
            container.Content = panel;
        }

        /// <summary>
        /// Depth-first search of the visual tree for the first ScrollViewer. Before the template is
        /// applied it finds none, and the callers then skip offset handling.
        /// </summary>
        static ScrollViewer scrollViewer(DependencyObject node)
        {
            if (node is ScrollViewer viewer) return viewer;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
                if (scrollViewer(VisualTreeHelper.GetChild(node, i)) is ScrollViewer found) return found;
            return null;
        }
    }
}
