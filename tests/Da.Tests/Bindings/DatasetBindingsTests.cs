/*
 * Tests the helpers behind the timeline's previous-node and next-node commands, and the default
 * revision sort keys. Program.getTwoPrevNodes and getTwoNextNodes take the pipeline-filled
 * timeline list box and a dataset model with a selected node. They return up to two nodes from the
 * visible rows above or below it, or none when no node is selected. The second test checks two
 * things: each default sort-key group takes the first keys of its key list, and each label list
 * follows its key list.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Controls;
using Da;
using Da.Shared;
using Microsoft.FSharp.Core;
using Primavera;
using Xunit;
using static Da.DelayCalculation;

namespace Da.Tests.Bindings;

public class DatasetBindingsTests
{
    /// The pipeline's two weekly updates (see Pipeline/PipelineTests), and the timeline list it filled.
    static (PartitionedDataset, SuperListBoxController) Partitioned()
    {
        var listBox = new SuperListBoxController();
        var (_, partitioned) = Pipeline.PipelineTests.TwoUpdates(listBox: listBox);
        return (partitioned, listBox);
    }

    /// <summary>
    /// Builds a dataset model whose timeline selection points at nodeId in the partitioned timeline
    /// and which uses the default revision sort keys. The other fields are null or default.
    /// </summary>
    static Annotations.DatasetModel WithSelectedNode(PartitionedDataset partitioned, int nodeId) =>
        new Annotations.DatasetModel(Guid.Empty, "set", null, partitioned.unified.schedule, partitioned,
            new Annotations.TimelineState(FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(partitioned.timeline, nodeId, 0)),
                default, default, Program.defaultRevisionSortKeys, null), null, null, null, null, null, null);

    [Fact]
    public void PreviousAndNextNodeCommandsStepThroughTheVisibleRowsOfTheTimelineList()
    {
        var (partitioned, listBox) = Partitioned();
        // .Value unwraps the option, which holds nodes whenever a node is selected. Only the node
        // ids are kept for comparison.
        int[] Prev(int nodeId) => Program.getTwoPrevNodes(listBox, WithSelectedNode(partitioned, nodeId)).Value.Select(n => n.id).ToArray();
        int[] Next(int nodeId) => Program.getTwoNextNodes(listBox, WithSelectedNode(partitioned, nodeId)).Value.Select(n => n.id).ToArray();
        var rows = listBox.VisibleItems.Select(r => r.Id).ToArray();
        // The index patterns below, such as rows[2] and rows[^3], need at least four visible rows.
        Assert.True(rows.Length >= 4);

        // the two rows above or below, nearest first; one row left means the list's end is next (the view scrolls there)
        Assert.Equal(new[] { rows[1], rows[0] }, Prev(rows[2]));
        Assert.Equal(new[] { rows[0] }, Prev(rows[1]));
        Assert.Empty(Prev(rows[0]));
        Assert.Equal(new[] { rows[^2], rows[^1] }, Next(rows[^3]));
        Assert.Empty(Next(rows[^1]));

        // the rows under a collapsed revision group are stepped over until it is expanded
        int group = rows.First(listBox.GetIsCollapsed), following = rows.SkipWhile(id => id != group).Skip(1).First();
        Assert.Equal(following, Next(group)[0]);
        Assert.Equal(group, Prev(following)[0]);
        listBox.SetIsCollapsed(group, false);
        var children = listBox.VisibleItems.Where(r => r.ParentId == group).Select(r => r.Id).ToArray();
        Assert.Contains(Next(group)[0], children); // the first revision (its column-header row has no node to select)
        Assert.Contains(Prev(following)[0], children);

        // no timeline node selected: nothing to step from
        var none = new Annotations.DatasetModel(Guid.Empty, "set", null, partitioned.unified.schedule, partitioned,
            new Annotations.TimelineState(FSharpValueOption<TimelineNodePtr>.ValueNone, default, default, Program.defaultRevisionSortKeys, null),
            null, null, null, null, null, null);
        // The result is an option, and it is none when the model has no selected node.
        Assert.True(Program.getTwoPrevNodes(listBox, none).IsNone);
    }

    [Fact]
    public void EachRevisionGroupStartsSortedByTheFirstKeysOfItsKeyListWhoseLabelsTheSelectorsShow()
    {
        var keys = Program.defaultRevisionSortKeys;
        // The network, remaining-duration and lag groups take the first three keys of their lists.
        // The calendar-definition group's first key is checked alone, and ActivityRenamed takes
        // both before/after-float keys.
        Assert.Equal(Program.networkRevisedKeys.Take(3), new[] { keys.NetworkRevised1, keys.NetworkRevised2, keys.NetworkRevised3 }.Select(k => k.Item1));
        Assert.Equal(Program.calendarDefinitionRevisedKeys[0], keys.CalendarDefinitionRevised1.Item1);
        Assert.Equal(Program.forecastDurationChangedKeys.Take(3), new[] { keys.RemainingDurationRevised1, keys.RemainingDurationRevised2, keys.RemainingDurationRevised3 }.Select(k => k.Item1));
        Assert.Equal(Program.lagChangedKeys.Take(3), new[] { keys.LagRevised1, keys.LagRevised2, keys.LagRevised3 }.Select(k => k.Item1));
        Assert.Equal(Program.activityBeforeAfterFloatKeys, new[] { keys.ActivityRenamed1, keys.ActivityRenamed2 }.Select(k => k.Item1));

        // Each label list is its key list mapped through getRevisionKeyLabel, in the same order.
        Assert.Equal(Program.networkRevisedKeys.Select(Da.Shared.Helpers.getRevisionKeyLabel), Program.networkRevisedKeyLabels);
        Assert.Equal(Program.activityBeforeAfterFloatKeys.Select(Da.Shared.Helpers.getRevisionKeyLabel), Program.activityBeforeAfterFloatLabels);
        Assert.Equal(Program.lagChangedKeys.Select(Da.Shared.Helpers.getRevisionKeyLabel), Program.lagChangedKeyLabels);
    }
}
