using System;
using System.Collections.Generic;

namespace Controls
{
    /// Where the selected row lands after a programmatic selection: None scrolls it just into view, Center centres it.
    public enum SuperListBoxSelectionOffsetMode
    {
        None,
        Center
    }

    /// Who changed the selection: the user in the list, or the program through Select.
    public enum SuperListBoxInteractionSource
    {
        User,
        Programmatic
    }

    /// What a scroll request brings into view: the first row, the last row, or the selected row.
    public enum SuperListBoxScrollTarget
    {
        Top,
        Bottom,
        Selected
    }

    /// One row of a hierarchical list: its id, data (shown with the template of templateId), parent id (-1 for a root)
    /// and whether it starts collapsed. The flags 1-3 and 5 are always false in the callers and have no effect.
    public sealed class SuperListBoxItem
    {
        public SuperListBoxItem(int id, object data, int parentId, int templateId, bool flag1, bool flag2, bool flag3, bool isCollapsed, bool flag5)
        {
            Id = id;
            Data = data;
            ParentId = parentId;
            TemplateId = templateId;
            IsCollapsed = isCollapsed;
        }

        public int Id { get; }
        public object Data { get; }
        public int ParentId { get; }
        public int TemplateId { get; }
        public bool IsCollapsed { get; }
    }

    /// The non-visual state of a SuperListBox: its items in display order, their live collapse state, the selection,
    /// and scroll requests. Holds no WPF type; the SuperListBox control follows its events.
    public sealed class SuperListBoxController
    {
        readonly List<SuperListBoxItem> items = new List<SuperListBoxItem>();
        readonly Dictionary<int, int> indexById = new Dictionary<int, int>();
        readonly HashSet<int> collapsed = new HashSet<int>();

        public int? SelectedId { get; private set; }

        /// Raised whenever SelectedId changes, with the origin of the change.
        public event Action<SuperListBoxInteractionSource> SelectionChanged;

        /// Raised when the program asks the view to scroll (for Selected, with the offset mode).
        public event Action<SuperListBoxScrollTarget, SuperListBoxSelectionOffsetMode> ScrollRequested;

        /// Raised when the items, their collapse state or their templates change.
        public event Action ItemsChanged;

        /// Replaces all items (in display order); the collapse state restarts from the items' IsCollapsed flags.
        public void SetItems(IEnumerable<SuperListBoxItem> newItems)
        {
            items.Clear();
            indexById.Clear();
            collapsed.Clear();
            foreach (var item in newItems)
            {
                indexById[item.Id] = items.Count;
                items.Add(item);
                if (item.IsCollapsed) collapsed.Add(item.Id);
            }
            ItemsChanged?.Invoke();
        }

        /// The items that no collapsed ancestor hides, in display order.
        public IReadOnlyList<SuperListBoxItem> VisibleItems => items.FindAll(item => !HasCollapsedAncestor(item.Id));

        public bool GetIsCollapsed(int itemId) => collapsed.Contains(itemId);

        public void SetIsCollapsed(int itemId, bool isCollapsed)
        {
            if (isCollapsed ? collapsed.Add(itemId) : collapsed.Remove(itemId)) ItemsChanged?.Invoke();
        }

        public bool HasCollapsedAncestor(int itemId)
        {
            for (int id = ParentOf(itemId); id != -1; id = ParentOf(id))
                if (collapsed.Contains(id)) return true;
            return false;
        }

        internal int ParentOf(int itemId) => indexById.TryGetValue(itemId, out var i) ? items[i].ParentId : -1;

        internal bool HasChildren(int itemId) => items.Exists(item => item.ParentId == itemId);

        public void UpdateTemplateId(int itemId, int templateId)
        {
            if (!indexById.TryGetValue(itemId, out var i)) return;
            var item = items[i];
            items[i] = new SuperListBoxItem(item.Id, item.Data, item.ParentId, templateId, false, false, false, item.IsCollapsed, false);
            ItemsChanged?.Invoke();
        }

        /// Selects an item (null clears the selection) for the program, and scrolls it into view as mode says.
        public void Select(int? id, SuperListBoxSelectionOffsetMode mode) => Select(id, mode, SuperListBoxInteractionSource.Programmatic);

        public void Select(int? id, SuperListBoxSelectionOffsetMode mode, SuperListBoxInteractionSource source)
        {
            bool changed = SelectedId != id;
            SelectedId = id;
            if (changed) SelectionChanged?.Invoke(source);
            if (source != SuperListBoxInteractionSource.User && id.HasValue)
                ScrollRequested?.Invoke(SuperListBoxScrollTarget.Selected, mode);
        }

        public void ScrollToTop() => ScrollRequested?.Invoke(SuperListBoxScrollTarget.Top, SuperListBoxSelectionOffsetMode.None);

        public void ScrollToBottom() => ScrollRequested?.Invoke(SuperListBoxScrollTarget.Bottom, SuperListBoxSelectionOffsetMode.None);
    }
}
