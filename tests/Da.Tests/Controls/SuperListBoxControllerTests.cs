/*
 * Tests SuperListBoxController on its own with small hand-built trees. One test checks how
 * collapsing hides descendants from VisibleItems. The other checks how Select reports its
 * interaction source and when it asks for scrolling.
 */
using System.Collections.Generic;
using System.Linq;
using Controls;
using Xunit;

namespace Da.Tests.ControlsLibrary
{
    public class SuperListBoxControllerTests
    {
        /// <summary>
        /// Builds an item from its id, its parent id (-1 for the root here) and its collapsed flag.
        /// The other arguments are null, 0 or false.
        /// </summary>
        static SuperListBoxItem item(int id, int parentId, bool isCollapsed) =>
            new SuperListBoxItem(id, null, parentId, 0, false, false, false, isCollapsed, false);

        static int[] visibleIds(SuperListBoxController c) => c.VisibleItems.Select(i => i.Id).ToArray();

        [Fact]
        public void A_collapsed_item_hides_all_its_descendants_until_expanded()
        {
            var c = new SuperListBoxController();
            // 0 ─ 1 (starts collapsed) ─ 2 ─ 4 ; 0 ─ 3
            c.SetItems(new[] { item(0, -1, false), item(1, 0, true), item(2, 1, false), item(4, 2, false), item(3, 0, false) });

            Assert.True(c.GetIsCollapsed(1));
            // HasCollapsedAncestor looks only above the item, so a collapsed item stays visible
            // while its descendants are hidden.
            Assert.False(c.HasCollapsedAncestor(1));
            Assert.True(c.HasCollapsedAncestor(4));
            // Visible order is depth-first in list order: 0, then 1, whose children 2 and 4 are
            // hidden, then 3.
            Assert.Equal(new[] { 0, 1, 3 }, visibleIds(c));

            c.SetIsCollapsed(1, false);
            // Collapsing the root hides everything below it, even though 1 is now expanded.
            c.SetIsCollapsed(0, true);
            Assert.True(c.HasCollapsedAncestor(4));
            Assert.Equal(new[] { 0 }, visibleIds(c));

            c.SetIsCollapsed(0, false);
            Assert.False(c.HasCollapsedAncestor(4));
            // With nothing collapsed, 4 follows its parent 2 and comes before 3, the root's second
            // child.
            Assert.Equal(new[] { 0, 1, 2, 4, 3 }, visibleIds(c));
        }

        [Fact]
        public void Program_selection_is_reported_as_programmatic_and_scrolls_user_selection_is_reported_as_user()
        {
            var c = new SuperListBoxController();
            c.SetItems(new[] { item(0, -1, false), item(1, 0, false) });
            var sources = new List<SuperListBoxInteractionSource>();
            var scrolls = new List<(SuperListBoxScrollTarget, SuperListBoxSelectionOffsetMode)>();
            c.SelectionChanged += s => sources.Add(s);
            c.ScrollRequested += (t, m) => scrolls.Add((t, m));

            // A select with no source given is reported as Programmatic and asks to scroll to the
            // selection with the given offset mode.
            c.Select(1, SuperListBoxSelectionOffsetMode.Center);
            Assert.Equal(new[] { SuperListBoxInteractionSource.Programmatic }, sources);
            Assert.Equal(new[] { (SuperListBoxScrollTarget.Selected, SuperListBoxSelectionOffsetMode.Center) }, scrolls);

            c.Select(0, SuperListBoxSelectionOffsetMode.None, SuperListBoxInteractionSource.User);
            Assert.Equal(0, c.SelectedId);
            Assert.Equal(SuperListBoxInteractionSource.User, sources.Last());
            // A user selection raises SelectionChanged but adds no scroll request.
            Assert.Single(scrolls);

            c.Select(null, SuperListBoxSelectionOffsetMode.None);
            Assert.Null(c.SelectedId);
            // Clearing the selection with null still raises SelectionChanged, the third time in
            // this test.
            Assert.Equal(3, sources.Count);
        }
    }
}
